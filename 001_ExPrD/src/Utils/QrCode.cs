/*
 * Encodes text as a QR bitmap, then redraws it into a new square image whose side is the smaller
 * of the requested size and a third of the encoded width.
 */
using MessagingToolkit.QRCode.Codec;
using System.Drawing;

namespace ExPrD.Utils
{
    public class QrCode
    {
        public Image GenerateImageQrCode(string qrcode, int size)
        {
            QRCodeEncoder encoder = new QRCodeEncoder();
            // The reduction is always a new bitmap, so the encoded one is freed here.
            using (var qrBitMap = encoder.Encode(qrcode))
            {
                return CreateImageReductionForBigQR(qrBitMap, size);
            }
        }

        //Ak sa vygeneruje velký QR kód musíme ho zmenšiť
        private Image CreateImageReductionForBigQR(Bitmap qrCodeImage, int size)
        {
            // With a 300-pixel code, size 150 gives 100x100 and size 80 gives 80x80. Only the
            // width is read, and the height is set to the same value.
            if (qrCodeImage.Width / 3 < size)
            {
                qrCodeImage = ResizeBitmap(qrCodeImage, (qrCodeImage.Width / 3), (qrCodeImage.Width / 3));
            }
            else
            {
                qrCodeImage = ResizeBitmap(qrCodeImage, size, size);
            }
            return qrCodeImage;
        }

        private Bitmap ResizeBitmap(Bitmap bmp, int width, int height)
        {
            Bitmap result = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(result))
                g.DrawImage(bmp, 0, 0, width, height);
            return result;
        }
    }
}
