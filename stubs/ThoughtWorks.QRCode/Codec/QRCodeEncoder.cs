// Stand-in for ThoughtWorks.QRCode's QRCodeEncoder (the library is not served): hands the
// encoding on to QRCoder and draws the code without a quiet zone, QRCodeScale pixels a module.
// QRCodeVersion fixes the symbol size (0 lets QRCoder choose); text that does not fit throws.
using System.Drawing;
using QRCoder;

namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE
        {
            BYTE
        }

        public enum ERROR_CORRECTION
        {
            M
        }

        public QRCodeEncoder()
        {
            QRCodeEncodeMode = ENCODE_MODE.BYTE;
            QRCodeErrorCorrect = ERROR_CORRECTION.M;
            QRCodeScale = 4;
        }

        public ENCODE_MODE QRCodeEncodeMode { get; set; }

        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; }

        public int QRCodeScale { get; set; }

        public int QRCodeVersion { get; set; }

        public Bitmap Encode(string content)
        {
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(content, QRCodeGenerator.ECCLevel.M, false, false, QRCodeGenerator.EciMode.Default, QRCodeVersion > 0 ? QRCodeVersion : -1))
            using (QRCoder.QRCode code = new QRCoder.QRCode(data))
            {
                return code.GetGraphic(QRCodeScale, Color.Black, Color.White, false);
            }
        }
    }
}
