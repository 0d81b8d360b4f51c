/*
 * Shows a banner that slides down from one height above its place, stays up to ten seconds, then
 * slides back and hides. The first size change while ShowInfo is true starts this once, tracked by
 * WasShown. A tap sets AbortAnimation and clearing ShowInfo does the same, cutting the wait short.
 * Text goes straight into the XAML label InfoText through the bindable property's change callback.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelveRel.UIForms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InfoBox : ContentView
    {

        protected const string AnimationHandle = "Fade";
        protected const int PreFadeTimeMs = 1000;
        protected const int ShowTimeMs = 10000;
        protected const uint FadeTimeMs = 500;
        /// <summary>
        /// Poll interval for the wait loop: 10000 / 100 gives 100 checks of the stop conditions.
        /// </summary>
        protected const int AbortTimeStepMs = 100;

        protected TapGestureRecognizer hideTapRecognizer;

        public static readonly BindableProperty TextProperty =
                        BindableProperty.Create("Text", typeof(string), typeof(InfoBox), null, BindingMode.OneWay,
                        propertyChanged: (bindable, oldValue, newValue) => 
                                              {
                                              ((InfoBox)bindable).InfoText.Text = (string)newValue;
                                              });

        /// <summary>
        /// Defaults to true, so the box appears on first layout unless a binding turns it off.
        /// </summary>
        public static readonly BindableProperty ShowInfoProperty = BindableProperty.Create("ShowInfo", typeof(bool), typeof(InfoBox), true);

        public string Text
        {
            get
            {
                return (string)GetValue (TextProperty);
            } 
            set
            {
                SetValue(TextProperty, value);            
            }
        }

        public bool ShowInfo
        {
            get
            {
                return (bool)GetValue (ShowInfoProperty);
            } 
            set
            {
                SetValue(ShowInfoProperty, value);
            }
        }

        /// <summary>
        /// Set by a tap and never cleared by this class.
        /// </summary>
        public bool AbortAnimation
        {
            get;
            set;
        }

        public bool WasShown
        {
            get;
            set;
        }

        public TapGestureRecognizer HideTapRecognizer
        {
            get
            {
                // Created once and reused, so the constructor's Add and any outside use share one
                // recognizer.
                if (hideTapRecognizer == null)
                {
                    hideTapRecognizer = new TapGestureRecognizer();
                    hideTapRecognizer.Tapped += (s, e) => { AbortAnimation = true; };
                }
                return hideTapRecognizer;
            }
        }

        public InfoBox()
        {
            InitializeComponent();
        
            this.IsVisible = false;

            WasShown = false;

            AbortAnimation = false;

            // Showing waits for a size change so the slide-in has a real Height to start from.
            this.SizeChanged += InfoBox_SizeChanged;

            this.GestureRecognizers.Add(HideTapRecognizer);
        }

        public void TriggerShowInfo()
        {
            if (!WasShown)
            {
                ShowInfoBox();
                WasShown = true;
            }
        }

        void InfoBox_SizeChanged(object sender, EventArgs e)
        {
            if(ShowInfo)
            {
                TriggerShowInfo();
            }
        }

        protected async void ShowInfoBox()
        {
            await Task.Delay(PreFadeTimeMs);
            // After the one-second delay, any running slide is stopped before a new one starts.
            if (this.AnimationIsRunning(AnimationHandle))
            {
                AnimationExtensions.AbortAnimation(this, AnimationHandle);
            }
                     
            // Placing the box one full height up starts it just out of view above its position.
            TranslationY = -Height; 
            this.IsVisible = true;
            await this.TranslateTo(0, 0, FadeTimeMs, Easing.CubicOut);  

            for (var waitCount = ShowTimeMs / AbortTimeStepMs; waitCount > 0 && !AbortAnimation && ShowInfo; waitCount--)
            {
                await Task.Delay(AbortTimeStepMs);
            }
            await this.TranslateTo(0, -Height, FadeTimeMs, Easing.CubicOut);
            this.IsVisible = false;
        }
    }
}
