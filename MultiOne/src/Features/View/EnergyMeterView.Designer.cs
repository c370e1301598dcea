using System.Windows.Forms;
using LordeMex.Features;

namespace MultiOne.Features.View
{
   partial class EnergyMeterView
   {
      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.SuspendLayout();
         // 
         // EnergyMeterView
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Name = "EnergyMeterView";
         this.ResumeLayout(false);

      }
   }
}
