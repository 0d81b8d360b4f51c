// Stand-in for ZXing.Net.Mobile(.Forms): scanner view/page without a camera (the console raises scans), barcode image encoded with ZXing.Net.
using System.Collections.Generic;
using Xamarin.Forms;
using ZXing.Common;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; }
    }
}

namespace ZXing.Net.Mobile.Forms
{
    using ZXing.Mobile;

    public class ZXingScannerView : View
    {
        public delegate void ScanResultDelegate(Result result);
        public event ScanResultDelegate OnScanResult;

        public MobileBarcodeScanningOptions Options { get; set; }
        public bool IsScanning { get; set; }

        /// <summary>
        /// Does nothing here, whereas the library focuses the camera.
        /// </summary>
        public void AutoFocus() { }

        // The camera: a code seen while scanning.
        public void RaiseScanResult(Result result)
        {
            if (IsScanning && OnScanResult != null) OnScanResult(result);
        }
    }

    public class ZXingScannerPage : ContentPage
    {
        public delegate void ScanResultDelegate(Result result);
        public event ScanResultDelegate OnScanResult;

        /// <summary>
        /// The options are ignored and this page never raises OnScanResult, unlike the library's
        /// camera page.
        /// </summary>
        public ZXingScannerPage(MobileBarcodeScanningOptions options = null) { }
    }

    public class ZXingBarcodeImageView : Image
    {
        public static readonly BindableProperty BarcodeFormatProperty = BindableProperty.Create("BarcodeFormat", typeof(BarcodeFormat), typeof(ZXingBarcodeImageView), BarcodeFormat.QR_CODE, propertyChanged: Changed);
        public static readonly BindableProperty BarcodeValueProperty = BindableProperty.Create("BarcodeValue", typeof(string), typeof(ZXingBarcodeImageView), null, propertyChanged: Changed);

        public BarcodeFormat BarcodeFormat
        {
            get { return (BarcodeFormat)GetValue(BarcodeFormatProperty); }
            set { SetValue(BarcodeFormatProperty, value); }
        }

        public string BarcodeValue
        {
            get { return (string)GetValue(BarcodeValueProperty); }
            set { SetValue(BarcodeValueProperty, value); }
        }

        public EncodingOptions BarcodeOptions { get; set; } = new EncodingOptions();

        // The encoded code (null while there is no value).
        public BitMatrix Matrix { get; private set; }

        static void Changed(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (ZXingBarcodeImageView)bindable;
            // Only the matrix is computed. No picture is drawn, whereas the library shows the code
            // as the image.
            view.Matrix = string.IsNullOrEmpty(view.BarcodeValue) ? null
                : new BarcodeWriterGeneric { Format = view.BarcodeFormat, Options = view.BarcodeOptions }.Encode(view.BarcodeValue);
        }
    }
}
