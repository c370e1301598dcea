/*
 * Sets the low- and high-level radio buttons from the logical field, testing either that no bit
 * besides ACTIVE_DIM_HIGH is set or that bit 0x4 is set.
 */
using System.Windows.Forms;
using LordeMex;

namespace LordeMex.Features
{
   public partial class ZentevikZenmetixControl : UserControl
   {
      private void SetActiveLowLevelFromLevel0()
      {
         // True only when ACTIVE_DIM_HIGH is the only bit logical may hold; zero also gives true.
         activeWhenLowLevelPresentRadioButton.Checked =
            (logical & ~(LogicalType.ACTIVE_DIM_HIGH)) == 0;
      }

      private void SetActiveHighLevelFromLevel2()
      {
         // True whenever bit 0x4 is set, whatever the other bits are.
         activeWhenHighLevelPresentRadioButton.Checked =
     (logical & 0x00000004) != 0;
      }
      private void SetActiveHighLevelFromLevel0()
      {
         activeWhenHighLevelPresentRadioButton.Checked =
     (logical & ~(LogicalType.ACTIVE_DIM_HIGH)) == 0;
      }
      private void SetActiveLowLevelFromLevel2()
      {
         activeWhenLowLevelPresentRadioButton.Checked =
            (logical & 0x00000004) != 0;
      }

   }
}
