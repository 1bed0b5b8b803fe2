// Stand-in for JustLib's ChatBox (the library is not served): a RichTextBox that also keeps the
// images inserted into the message being written. Mono's RichTextBox shows no embedded image,
// so the images are kept beside the text, each under its own number, until Clear.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace JustLib.Controls
{
    public class ChatBox : RichTextBox
    {
        private uint lastImageKey;
        private ChatBoxContent content = new ChatBoxContent();

        /// <summary>
        /// Adds an image with the file it came from and its name; either may be empty. Every
        /// caller passes false for the last argument, and the stand-in gives it no meaning.
        /// </summary>
        public void InsertImage(Image image, string imagePath, string imageName, bool flag)
        {
            lastImageKey++;
            content.ForeignImageDictionary[lastImageKey] = image;
            content.ForeignImagePathDictionary[lastImageKey] = imagePath;
            content.ForeignImageImageNameDictionary[lastImageKey] = imageName;
        }

        /// <summary>
        /// The images inserted since the last Clear.
        /// </summary>
        public ChatBoxContent GetContent()
        {
            return content;
        }

        public new void Clear()
        {
            base.Clear();
            content = new ChatBoxContent();
        }
    }

    public class ChatBoxContent
    {
        public ChatBoxContent()
        {
            ForeignImageDictionary = new Dictionary<uint, Image>();
            ForeignImagePathDictionary = new Dictionary<uint, string>();
            ForeignImageImageNameDictionary = new Dictionary<uint, string>();
        }

        public Dictionary<uint, Image> ForeignImageDictionary { get; private set; }

        public Dictionary<uint, string> ForeignImagePathDictionary { get; private set; }

        public Dictionary<uint, string> ForeignImageImageNameDictionary { get; private set; }
    }
}
