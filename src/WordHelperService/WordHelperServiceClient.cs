namespace WordHelper.Swedish.WindowsPhoneClient.WordHelperService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetWordsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetWordsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.ObjectModel.ObservableCollection<string> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<string>)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class WordHelperServiceClient : System.ServiceModel.ClientBase<IWordHelperService> {
        
        public WordHelperServiceClient() {
        }
        
        public event System.EventHandler<GetWordsCompletedEventArgs> GetWordsCompleted;
        
        private System.IAsyncResult OnBeginGetWords(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.Channel.BeginGetWords(((System.Nullable<int>)(inValues[0])), ((System.Collections.ObjectModel.ObservableCollection<string>)(inValues[1])), ((System.Collections.ObjectModel.ObservableCollection<string>)(inValues[2])), ((string)(inValues[3])), callback, asyncState);
        }
        
        private object[] OnEndGetWords(System.IAsyncResult result) {
            return new object[] {
                    this.Channel.EndGetWords(result)};
        }
        
        private void OnGetWordsCompleted(object state) {
            if ((this.GetWordsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetWordsCompleted(this, new GetWordsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetWordsAsync(System.Nullable<int> wordLength, System.Collections.ObjectModel.ObservableCollection<string> letters, System.Collections.ObjectModel.ObservableCollection<string> scrabbleLetters, string language) {
            base.InvokeAsync(this.OnBeginGetWords, new object[] {
                        wordLength,
                        letters,
                        scrabbleLetters,
                        language}, this.OnEndGetWords, this.OnGetWordsCompleted, null);
        }
    }
}
