/*
 * Holds bindable state for a loading overlay and a notification banner, and raises PropertyChanged
 * so bound views refresh. Setting IsLoading also announces the properties derived from it, because
 * their getters read IsLoading and they have no setters of their own. Setting IsNotify to true
 * broadcasts a "generateeffect" message, and an "unload" message from ScreenNotifyView turns the
 * banner off again. Notification colors that are left unset fall back to fixed hex values.
 */
using System;
using System.Timers;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using FENRELIA.Views;
namespace FENRELIA.Controllers
{
    public class LoadingControl: INotifyPropertyChanged
    {
        private bool _isLoading;
        private string _loadingText;
        private bool _isNotify;
        private string _notifyText;
        private string _notifyImage;
        private Xamarin.Forms.Color _notifyBackgroundColor;
        private Xamarin.Forms.Color defaultNotifyBackColor;
        private Xamarin.Forms.Color _notifyTextColor;
        private Xamarin.Forms.Color defaultNotifyTextColor;
        public LoadingControl()
        {
            // The handler writes the field directly, so it raises only IsNotify and never re-sends
            // "generateeffect".
            MessagingCenter.Subscribe<ScreenNotifyView>(this, "unload",(sender) => {
                _isNotify = false;
                RaisePropertyChanged("IsNotify");
            });
        }
        public bool IsLoading
        {
            get { return _isLoading; }
            set {
                _isLoading = value;
                RaisePropertyChanged("IsLoading");
                // EnableControl, BackgroundColor and OpacityBackground are computed from
                // IsLoading, so without these calls bindings would keep stale values.
                RaisePropertyChanged("EnableControl");
                RaisePropertyChanged("LoadingText");
                RaisePropertyChanged("BackgroundColor");
                RaisePropertyChanged("OpacityBackground");
            }
        }
        public string LoadingText
        {
            get {
                if (string.IsNullOrEmpty(_loadingText)) {
                    return "Cargando...";
                }
                else{
                    return _loadingText;
                }                
            
            }
            // Raises no change event, so new text reaches bindings only when IsLoading is next set
            // and re-announces LoadingText.
            set { _loadingText = value; }
            
        }
        public bool EnableControl
        {
            get
            {
                return !IsLoading;
            }

        }
        public Xamarin.Forms.Color BackgroundColor
        {
            get
            {
                if (IsLoading)
                    return Xamarin.Forms.Color.FromHex("bdbdbd");
                else
                    return Xamarin.Forms.Color.Transparent;
            }
        }
        public double OpacityBackground {
            get
            {
                // Paired with BackgroundColor: while loading the layer is gray at 0.7 opacity, and
                // when idle it is transparent at 1.
                if (IsLoading)
                    return 0.7;
                else
                    return 1;
            }
        }
        public bool IsNotify
        {
            get { return _isNotify; }
            set { 
                _isNotify = value;
                RaisePropertyChanged("IsNotify");
                RaisePropertyChanged("NotifyBackgroundColor");
                RaisePropertyChanged("NotifyTextColor");
                // Only a true value sends the message; setting false just raises the change
                // events.
                if (_isNotify)
                {
                    MessagingCenter.Send<LoadingControl>(this, "generateeffect");
                }
            }
        }
        public string NotifyText
        {
            get { return _notifyText; }
            set {
                _notifyText = value;
                RaisePropertyChanged("NotifyText");
            }
        }
        public string NotifyImage
        {
            get { return _notifyImage; }
            set {
                _notifyImage = value;
                RaisePropertyChanged("NotifyImage");
                RaisePropertyChanged("NotifyImageSize");
            }
        }
        public Xamarin.Forms.Color NotifyBackgroundColor
        {
            get {
                // The default fields are never assigned, so they hold the struct's default value.
                // A stored color equal to it, including one that was never set, returns the fixed
                // fallback.
                if (_notifyBackgroundColor != defaultNotifyBackColor)
                {
                    return _notifyBackgroundColor;
                }
                else {
                    return Xamarin.Forms.Color.FromHex("01579b");
                }
            }
            set {
                _notifyBackgroundColor = value;
                RaisePropertyChanged("NotifyBackgroundColor");
            }
        }

        public Xamarin.Forms.Color NotifyTextColor
        {
            get {
                if (_notifyTextColor != defaultNotifyTextColor)
                {
                    return _notifyTextColor;
                }
                else
                {
                    return Xamarin.Forms.Color.FromHex("eceff1");
                }
            }
            set {
                _notifyTextColor = value;
                RaisePropertyChanged("NotifyTextColor");
            }
        }
        public double NotifyImageSize
        {
            get {
                double size = 0;
                // Gives 25 when an image name is set and 0 when it is null or empty, so an image
                // without a source takes no space.
                if (!string.IsNullOrEmpty(_notifyImage)) {
                    size = 25;
                }
                return size;
            }
        }




        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(String propName)
        {
            // Skips raising when nothing is subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
