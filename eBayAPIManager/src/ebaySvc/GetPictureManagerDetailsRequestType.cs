using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace eBayAPIManager.ebaySvc
{
    [Serializable]
    [DebuggerStepThrough]
    [XmlType(Namespace = "urn:ebay:apis:eBLBaseComponents")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.18408")]
    [System.ComponentModel.DesignerCategory("code")]
    public class GetPictureManagerDetailsRequestType : AbstractRequestType
    {
        private int folderIDField;
        private bool folderIDFieldSpecified;
        private string pictureURLField;
        private PictureManagerDetailLevelCodeType pictureManagerDetailLevelField;
        private bool pictureManagerDetailLevelFieldSpecified;

        [XmlElement(Order = 0)]
        public int FolderID
        {
            get
            {
                return this.folderIDField;
            }
            set
            {
                this.folderIDField = value;
            }
        }

        [XmlIgnore]
        public bool FolderIDSpecified
        {
            get
            {
                return this.folderIDFieldSpecified;
            }
            set
            {
                this.folderIDFieldSpecified = value;
            }
        }

        [XmlElement(Order = 1)]
        public string PictureURL
        {
            get
            {
                return this.pictureURLField;
            }
            set
            {
                this.pictureURLField = value;
            }
        }

        [XmlElement(Order = 2)]
        public PictureManagerDetailLevelCodeType PictureManagerDetailLevel
        {
            get
            {
                return this.pictureManagerDetailLevelField;
            }
            set
            {
                this.pictureManagerDetailLevelField = value;
            }
        }

        [XmlIgnore]
        public bool PictureManagerDetailLevelSpecified
        {
            get
            {
                return this.pictureManagerDetailLevelFieldSpecified;
            }
            set
            {
                this.pictureManagerDetailLevelFieldSpecified = value;
            }
        }
    }
}
