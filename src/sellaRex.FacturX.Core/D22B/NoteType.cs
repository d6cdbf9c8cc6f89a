/*
 * Free-text note in the document header. Content and SubjectCode are both arrays written as
 * repeated siblings, with every Content element before any SubjectCode.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace sellaRex.FacturX.Core.D22B
{
    /// <remarks/>
    [XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class NoteType
    {
        /// <summary>
        /// Both a null array and an empty array produce no elements.
        /// </summary>
        private TextType[] contentField;
        private CodeType[] subjectCodeField;

        /// <remarks/>
        [XmlElement("Content")]
        public TextType[] Content
        {
            get => this.contentField;
            set => this.contentField = value;
        }

        /// <remarks/>
        [XmlElement("SubjectCode")]
        public CodeType[] SubjectCode
        {
            get => this.subjectCodeField;
            set => this.subjectCodeField = value;
        }
    }
}
