/*
 * Holds binary content with its MIME code and file name for XmlSerializer; the bytes become base64
 * element text and the other two become attributes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace sellaRex.FacturX.Core.CDAR
{
    /// <remarks/>
    [XmlType(Namespace = "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class BinaryObjectType
    {
        private string mimeCodeField;
        /// <summary>
        /// A plain string attribute, unlike mimeCode, which is typed as token.
        /// </summary>
        private string filenameField;
        /// <summary>
        /// The bytes are base64-encoded on write and decoded on read, so the XML holds text about a
        /// third larger than the data.
        /// </summary>
        private byte[] valueField;

        /// <remarks/>
        [XmlAttribute(DataType = "token")]
        public string mimeCode
        {
            get => this.mimeCodeField;
            set => this.mimeCodeField = value;
        }

        /// <remarks/>
        [XmlAttribute]
        public string filename
        {
            get => this.filenameField;
            set => this.filenameField = value;
        }

        /// <remarks/>
        [XmlText(DataType = "base64Binary")]
        public byte[] Value
        {
            get => this.valueField;
            set => this.valueField = value;
        }
    }
}
