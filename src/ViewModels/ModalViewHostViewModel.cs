namespace CookieSpy.Client.ViewModels {
    using System.Windows;
    using Common.Foundation;

    public class ModalViewHostViewModel : ObservableObject {
        #region Fields

        string title;

        ObservableObject viewModel;

        ResizeMode resizeMode;

        double maxWidth;

        double minWidth;

        double maxHeight;

        double minHeight;

        #endregion

        #region Constructors

        public ModalViewHostViewModel() {
            ResizeMode = ResizeMode.CanResize;
            MinHeight = 200;
            MaxHeight = 700;
            MinWidth = 400;
            MaxWidth = 900;
        }

        #endregion

        #region Public Properties

        public string Title {
            get { return title; }
            set { title = value; }
        }

        public ObservableObject ViewModel {
            get { return viewModel; }
            set { viewModel = value; }
        }

        public ResizeMode ResizeMode {
            get { return resizeMode; }
            set { resizeMode = value; }
        }

        public double MaxWidth {
            get { return maxWidth; }
            set { maxWidth = value; }
        }

        public double MinWidth {
            get { return minWidth; }
            set { minWidth = value; }
        }

        public double MaxHeight {
            get { return maxHeight; }
            set { maxHeight = value; }
        }

        public double MinHeight {
            get { return minHeight; }
            set { minHeight = value; }
        }

        #endregion
    }
}
