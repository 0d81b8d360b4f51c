/*
 * Shows one ticket's ID and date added, with a QR code that encodes the ticket ID, and reports the
 * page to analytics each time it appears.
 */
using System.Net.Http;
using Newtonsoft.Json;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelveRel.BusinessLogic;
using WelveRel.BusinessData;
using ZXing;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;
using FFImageLoading.Forms;

namespace WelveRel.UIForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketDetailPage : ContentPage
    {
        public TicketDetailPage(TicketData ticketData)
        {
            InitializeComponent();
            // Points XAML bindings at this page's own members.
            BindingContext = this;
            TicketId.Text = ticketData.TicketId;
            DateAdded.Text = ticketData.DateAdded;
            // The QR code encodes the same TicketId shown in the label, so scanning it gives back
            // that ID.
            QRFacade.SetQRCodeView(ref ImageView, ticketData.TicketId, BarcodeFormat.QR_CODE, 2, 100, 100);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, not just the first.
            DependencyService.Get<IGoogleAnalyticsService>().TrackPageOpen("Ticket Detail");           
        }

        private Label CreateLabel(string text)
        {
            return new Label { Text = text, FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)), HorizontalOptions = LayoutOptions.Center };
        }

    }
}
