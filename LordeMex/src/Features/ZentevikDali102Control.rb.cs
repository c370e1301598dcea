using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Runtime.CompilerServices;


namespace LordeMex.Features {
        public partial class ZentevikDali102Control : UserControl {
        }
}
