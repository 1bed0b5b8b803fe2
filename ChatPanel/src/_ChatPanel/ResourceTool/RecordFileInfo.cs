/*
 * Carries the details of one file record as public string fields, with every value, including
 * sizes and total length, kept as text.
 */
namespace _ChatPanel.ResourceTool
{
    public class RecordFileInfo
    {
        public string FileName;
        public string FilePath;
        public string FileSize;
        public string ImageName;
        public string SavePath;
        public string PcSend;
        public string FileType;
        public string State;//新状态以下属性由上级转交发送调用
        public string Operationfilepath ="";
        public string uploadid = "";
        public string TotalLength = "";
        /// <summary>
        /// The parameters come in a different order from the fields: FileType1 comes before
        /// ImageName1, and PCSend1 before SavePath1.
        /// </summary>
        public RecordFileInfo(string FileName1, string FilePath1, string FileSize1,string FileType1, string ImageName1,string PCSend1,string SavePath1,string State1,string Operationfilepath1,string uploadid1,string TotalLength1)
        {
            FileName = FileName1;
            FilePath =  FilePath1;
            FileSize = FileSize1;
            this.FileType = FileType1;
            ImageName = ImageName1;
            PcSend = PCSend1;
            SavePath = SavePath1;
            State = State1;
            Operationfilepath = Operationfilepath1;
            uploadid = uploadid1;
            TotalLength = TotalLength1;
        }
    }
}
