// Plain stand-in for Internet Explorer's document model (mshtml; not served): the document of the
// browser stand-in in InternetExplorer.cs loads no page, so its root element is empty and it finds
// no element by id.
namespace mshtml
{
    public interface IHTMLElement
    {
        string innerHTML { get; }

        void click();
    }

    public interface IHTMLInputElement
    {
        string value { get; set; }
    }

    public interface IHTMLDocument3
    {
        IHTMLElement getElementById(string v);
    }

    public class HTMLStyle
    {
        public string display { get; set; }
    }

    public class HTMLElement : IHTMLElement
    {
        public HTMLElement()
        {
            innerHTML = "";
            style = new HTMLStyle();
        }

        public string innerHTML { get; private set; }

        public HTMLStyle style { get; private set; }

        public void click()
        {
        }
    }

    public class HTMLInputTextElement : HTMLElement, IHTMLInputElement
    {
        public string value { get; set; }
    }

    public class HTMLDocument : IHTMLDocument3
    {
        public HTMLDocument()
        {
            documentElement = new HTMLElement();
        }

        public IHTMLElement documentElement { get; private set; }

        public IHTMLElement getElementById(string v)
        {
            return null;
        }
    }
}
