namespace WordHelper.Swedish.WindowsPhoneClient.WordHelperService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WordHelperService.IWordHelperService")]
    public interface IWordHelperService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IWordHelperService/GetWords", ReplyAction="http://tempuri.org/IWordHelperService/GetWordsResponse")]
        System.IAsyncResult BeginGetWords(System.Nullable<int> wordLength, System.Collections.ObjectModel.ObservableCollection<string> letters, System.Collections.ObjectModel.ObservableCollection<string> scrabbleLetters, string language, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<string> EndGetWords(System.IAsyncResult result);
    }
}
