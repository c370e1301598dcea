namespace LordeMex.Features
{
    public partial class ZentevikDali207MC4CControl : System.Windows.Forms.UserControl
    {
    }
}
