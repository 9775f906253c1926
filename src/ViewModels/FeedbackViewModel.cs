namespace CookieSpy.Client.ViewModels {
    using Common.Foundation;

    public class FeedbackViewModel : ObservableObject {
        #region Fields

        string message;

        bool shouldContact;

        string userName;

        string userEmail; 

        #endregion

        #region Properties

        public string Message {
            get { return message; }
            set { message = value; }
        }

        public bool ShouldContact {
            get { return shouldContact; }
            set { shouldContact = value; }
        }

        public string UserName {
            get { return userName; }
            set { userName = value; }
        }

        public string UserEmail {
            get { return userEmail; }
            set { userEmail = value; }
        }

        #endregion
    }
}
