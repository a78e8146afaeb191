// Stand-in for MessagingToolkit.QRCode.Codec.QRCodeEncoder from the MessagingToolkit QRCode
// library, which no package registry serves. Only the members that ExPrD calls are here; the
// encoding itself is done by the QRCoder package.
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using QRCoder;

namespace MessagingToolkit.QRCode.Codec
{
    /// <summary>
    /// Encodes text as a QR code bitmap, black modules on white, without a quiet zone.
    /// </summary>
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE
        {
            ALPHA_NUMERIC,
            NUMERIC,
            BYTE
        }

        public enum ERROR_CORRECTION
        {
            L,
            M,
            Q,
            H
        }

        /// <summary>
        /// BYTE stores the text as UTF-8 bytes; NUMERIC and ALPHA_NUMERIC let the most compact
        /// mode the text allows be used.
        /// </summary>
        public ENCODE_MODE QRCodeEncodeMode { get; set; } = ENCODE_MODE.BYTE;

        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; } = ERROR_CORRECTION.M;

        /// <summary>
        /// Symbol version 1 to 40; 0 picks the smallest version that holds the text.
        /// </summary>
        public int QRCodeVersion { get; set; } = 7;

        /// <summary>
        /// Pixels per module.
        /// </summary>
        public int QRCodeScale { get; set; } = 4;

        public Bitmap Encode(string content)
        {
            QRCodeGenerator.ECCLevel eccLevel;
            switch (QRCodeErrorCorrect)
            {
                case ERROR_CORRECTION.L: eccLevel = QRCodeGenerator.ECCLevel.L; break;
                case ERROR_CORRECTION.Q: eccLevel = QRCodeGenerator.ECCLevel.Q; break;
                case ERROR_CORRECTION.H: eccLevel = QRCodeGenerator.ECCLevel.H; break;
                default: eccLevel = QRCodeGenerator.ECCLevel.M; break;
            }

            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(content, eccLevel,
                QRCodeEncodeMode == ENCODE_MODE.BYTE, false, QRCodeGenerator.EciMode.Default,
                QRCodeVersion > 0 ? QRCodeVersion : -1))
            {
                return draw(data);
            }
        }

        /// <summary>
        /// Sets every pixel of the symbol directly, QRCodeScale pixels a module, so that each module
        /// keeps its exact size whatever the graphics library's anti-aliasing.
        /// </summary>
        private Bitmap draw(QRCodeData data)
        {
            // A version V symbol is 4V + 17 modules a side.
            int modules = 4 * data.Version + 17;
            // The module matrix holds the quiet zone around the symbol; it is left out.
            int quiet = (data.ModuleMatrix.Count - modules) / 2;
            int size = modules * QRCodeScale;
            int[] pixels = new int[size * size];
            for (int y = 0; y < size; y++)
            {
                for (int x = 0; x < size; x++)
                {
                    bool dark = data.ModuleMatrix[quiet + y / QRCodeScale][quiet + x / QRCodeScale];
                    pixels[y * size + x] = dark ? Color.Black.ToArgb() : Color.White.ToArgb();
                }
            }

            Bitmap bitmap = new Bitmap(size, size, PixelFormat.Format32bppArgb);
            BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, size, size), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            for (int y = 0; y < size; y++)
            {
                Marshal.Copy(pixels, y * size, bits.Scan0 + y * bits.Stride, size);
            }
            bitmap.UnlockBits(bits);
            return bitmap;
        }
    }
}
