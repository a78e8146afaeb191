using System;
using System.Drawing;
using ExPrD.Parsing.Tags;
using MessagingToolkit.QRCode.Codec;

namespace ExPrD.Barcodes
{
    /// <summary>
    /// QR code images for BARCODE tags of type QR.
    /// </summary>
    internal static class QR_Codes
    {
        /// <summary>
        /// Encodes the tag's first value with the tag's SCALE (pixels per module), VERSION (0 for
        /// the smallest that fits), ERRCORRECTION (L, M, Q or H) and ENCODE (BYTE, NUMERIC or
        /// ALPHA_NUMERIC); properties the tag leaves out keep the encoder's defaults.
        /// </summary>
        /// <returns>The QR code image, or null when the tag has no value or encoding fails</returns>
        internal static Image CreateQRCode(ref BarcodeTag barcodeTag)
        {
            string value = barcodeTag.GetFirstValue();
            if (value.Length == 0)
            {
                return null;
            }

            try
            {
                QRCodeEncoder encoder = new QRCodeEncoder();
                if (barcodeTag.Scale != -1)
                {
                    encoder.QRCodeScale = barcodeTag.Scale;
                }
                if (barcodeTag.Version != -1)
                {
                    encoder.QRCodeVersion = barcodeTag.Version;
                }
                if (barcodeTag.ErrorCorrection != string.Empty)
                {
                    encoder.QRCodeErrorCorrect = (QRCodeEncoder.ERROR_CORRECTION)Enum.Parse(
                        typeof(QRCodeEncoder.ERROR_CORRECTION), barcodeTag.ErrorCorrection, true);
                }
                if (barcodeTag.Encode != string.Empty)
                {
                    encoder.QRCodeEncodeMode = (QRCodeEncoder.ENCODE_MODE)Enum.Parse(
                        typeof(QRCodeEncoder.ENCODE_MODE), barcodeTag.Encode, true);
                }
                return encoder.Encode(value);
            }
            catch (Exception ex)
            {
                DebugClass.debugError("QR code \"" + value + "\" cannot be created.", ex);
                return null;
            }
        }
    }
}
