/*
 * Code-behind for the first ticket cell, which sizes its barcode image after the XAML loads.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelveRel.UIForms.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketCellFirst : ViewCell {

        public TicketCellFirst() {
            // This must run first, because ImageView is only assigned once the XAML loads.
            InitializeComponent();
            //podesava velicinu qr koda
            ImageView.BarcodeOptions.Width = 100;
            ImageView.BarcodeOptions.Height = 100;
            ImageView.BarcodeOptions.Margin = 2;
        }
    }
}
