/*
 * Shows a panel for an ongoing upload that slides up from below its resting place and slides back
 * down when the upload ends. Setting IsUploading starts the matching animation, and tapping the
 * cancel image runs ItemTappedCommand. The view binds to itself, so the XAML can display
 * UploadStatus.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Windows.Input;

namespace WelveRel.UIForms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UploadingView : ContentView
	{

		bool _IsUploading = false;

		public Image CancelBtn{
			get { 
				return CancelUpload;
			}
		}

		public bool IsUploading {
			get {
				return _IsUploading;
			}
			set {
				// The animation and change notice run only when the value actually changes.
				if (_IsUploading != value) {
					_IsUploading = value;
					if (_IsUploading) {
						ShowUploadingView ();
					}
					else {
						HideUploadingView();
					}
					OnPropertyChanged ("IsUploading");
				}
			}
		}

		protected const string AnimationHandle = "Fade";
		protected const uint FadeTimeMs = 500;

		ICommand _itemTappedCommand;

		public ICommand ItemTappedCommand {
			get {
				return _itemTappedCommand;
			}
			set {
				_itemTappedCommand = value;
				OnPropertyChanged ("ItemTappedCommand");
			}
		}

		String _UploadStatus = "";

		public String UploadStatus {
			get {
				return _UploadStatus;
			}
			set {
				_UploadStatus = value;
				OnPropertyChanged ("UploadStatus");
			}
		}

		public UploadingView ()
		{
			InitializeComponent ();

			// Self-binding lets the XAML read UploadStatus and the other properties of this view.
			BindingContext = this;

			var CancelTap = new TapGestureRecognizer ();
			CancelTap.Tapped += (sender, e) => {
				CancelUploading();
			};
			CancelUpload.GestureRecognizers.Add (CancelTap);

            // The view stays hidden until IsUploading is first set to true.
            IsVisible = false;

		}

		public void CancelUploading()
		{
            // The cancel action is handed to whatever command was assigned, with no parameter.
            _itemTappedCommand.Execute (null);
		}

		protected async void ShowUploadingView()
		{
			if (this.AnimationIsRunning (AnimationHandle))
			{
				this.AbortAnimation (AnimationHandle);
			}

            // The view starts one full height below its resting place, so it slides up into view.
            TranslationY = this.Height;
            IsVisible = true;

            await this.TranslateTo(0, 0, FadeTimeMs, Easing.CubicOut);

		}

		protected async void HideUploadingView()
		{
			if (this.AnimationIsRunning (AnimationHandle))
			{
				this.AbortAnimation (AnimationHandle);
			}
			await this.TranslateTo (0, this.Height, FadeTimeMs, Easing.CubicOut);
            // This is checked after the slide finishes because IsUploading may have turned true
            // again meanwhile, and the view must then stay visible.
            if (!_IsUploading)
                IsVisible = false;

		}
	}
}
