using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace sellaRex.FacturX.Core.CDAR
{
    /// <remarks/>
    [XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.8.9037.0")]
    public class TradeContactType
    {
        private IDType idField;
        private TextType personNameField;
        private TextType departmentNameField;
        private ContactTypeCodeType typeCodeField;
        private UniversalCommunicationType[] telephoneUniversalCommunicationField;
        private UniversalCommunicationType[] faxUniversalCommunicationField;
        private UniversalCommunicationType emailURIUniversalCommunicationField;

        /// <remarks/>
        public IDType ID
        {
            get => this.idField;
            set => this.idField = value;
        }

        /// <remarks/>
        public TextType PersonName
        {
            get => this.personNameField;
            set => this.personNameField = value;
        }

        /// <remarks/>
        public TextType DepartmentName
        {
            get => this.departmentNameField;
            set => this.departmentNameField = value;
        }

        /// <remarks/>
        public ContactTypeCodeType TypeCode
        {
            get => this.typeCodeField;
            set => this.typeCodeField = value;
        }

        /// <remarks/>
        [XmlElement("TelephoneUniversalCommunication")]
        public UniversalCommunicationType[] TelephoneUniversalCommunication
        {
            get => this.telephoneUniversalCommunicationField;
            set => this.telephoneUniversalCommunicationField = value;
        }

        /// <remarks/>
        [XmlElement("FaxUniversalCommunication")]
        public UniversalCommunicationType[] FaxUniversalCommunication
        {
            get => this.faxUniversalCommunicationField;
            set => this.faxUniversalCommunicationField = value;
        }

        /// <remarks/>
        public UniversalCommunicationType EmailURIUniversalCommunication
        {
            get => this.emailURIUniversalCommunicationField;
            set => this.emailURIUniversalCommunicationField = value;
        }
    }
}
