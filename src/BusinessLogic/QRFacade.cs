/*
 * Builds ZXing scanner and barcode views for Xamarin.Forms. The scanner helpers default to all
 * one-dimensional barcode formats when no options are given and attach the caller's callback to
 * the scan-result event. The image helpers set up a view that renders a given code with the chosen
 * format, size and margin.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;

namespace WelveRel.BusinessLogic
{
    public static class QRFacade
    {

        public static ZXingScannerView GetScanningView(ZXingScannerView.ScanResultDelegate scanCallback, MobileBarcodeScanningOptions options = null) {
            if (options == null) {
                options = new MobileBarcodeScanningOptions();
                // Only 1D formats are enabled, so QR codes are not read with the default options.
                options.PossibleFormats = new List<ZXing.BarcodeFormat> { ZXing.BarcodeFormat.All_1D };

            }

            ZXingScannerView zxing = new ZXingScannerView {
                Options = options
            };

            zxing.OnScanResult += scanCallback;
            // The returned view is already scanning; the caller only has to place it in a layout.
            zxing.IsScanning = true;
            return zxing;

        }


        public static ZXingScannerPage GetScanningPage(ZXingScannerPage.ScanResultDelegate scanCallback, MobileBarcodeScanningOptions options = null)
        {
            if (options == null)
            {
                options = new MobileBarcodeScanningOptions();
                options.PossibleFormats = new List<ZXing.BarcodeFormat> { ZXing.BarcodeFormat.All_1D };

            }

            ZXingScannerPage scanPage = new ZXing.Net.Mobile.Forms.ZXingScannerPage(options);

            // Unlike the scanner view, scanning is not switched on here.
            scanPage.OnScanResult += scanCallback;



            return scanPage;

        }

        /// <summary>
        /// Mutates the passed view in place, so its BarcodeOptions must already be non-null;
        /// defaults give a 100x100 QR code with margin 2.
        /// </summary>
        public static void SetQRCodeView(ref ZXingBarcodeImageView view,string code, ZXing.BarcodeFormat format = ZXing.BarcodeFormat.QR_CODE,int margin = 2, int width = 100, int height = 100)
        {


            view.BarcodeFormat = format;
			view.BarcodeOptions.Width = width;
			view.BarcodeOptions.Height = height;
			view.BarcodeOptions.Margin = margin;

            view.BarcodeValue = code;

        }

        public static ZXingBarcodeImageView GetQRCodeView(string code, Color backgroundColor, int margin = 2, int width = 100, int height = 100)
        {
            // Always produces QR_CODE, unlike SetQRCodeView, which accepts any format.
            return new ZXingBarcodeImageView { BarcodeFormat = ZXing.BarcodeFormat.QR_CODE, BarcodeOptions = { Width = width, Height = height, Margin = margin },BackgroundColor = backgroundColor, BarcodeValue = code };
        }


    }
}
