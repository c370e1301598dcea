using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace LordeMex.Features
{
    public partial class ZentevikCctMultiChannelControl : UserControl
    {
        /// <summary>
        /// Populating values statuses while setting the values for all resource control.
        /// </summary>
        /// <param name="valuesStatuses">The values statuses.</param>
        /// <param name="valuesStatusMessages">The values status messages.</param>
        public void SetValuesStatuses(List<CctValuesStatus> valuesStatuses, List<CctValuesStatusMessage> valuesStatusMessages)
        {
            // The loop runs to NumberOfCurvesValue, not to the list lengths, so both lists must
            // hold at least that many entries or indexing throws ArgumentOutOfRangeException.
            // Extra entries past that count are ignored, and a null list or null element throws
            // NullReferenceException.
            for (int i = 0; i < NumberOfCurvesValue; i++)
            {
                // The same index i selects the channel in every control array and in both lists,
                // so entry i of each list must describe channel i. Reordering one list alone would
                // attach statuses and messages to the wrong channel.
                _numericUpDownCctValue[i].WidgetStatus = valuesStatuses[i].ValuesStatus;
                _numericUpDownWarmPercentage[i].WidgetStatus = valuesStatuses[i].WarmStatus;
                _numericUpDownColdPercentage[i].WidgetStatus = valuesStatuses[i].ColdStatus;
                // Messages are set after all three statuses of the channel, so a decorator may
                // briefly show the new status with the old message. Null or empty messages are
                // passed through unchanged.
                _numericUpDownCctValueStatusDecorators[i].StatusMessage = valuesStatusMessages[i].ValueStatusMessage;
                _numericUpDownWarmPercentageStatusDecorators[i].StatusMessage = valuesStatusMessages[i].WarmStatusMessage;
                _numericUpDownColdPercentageStatusDecorators[i].StatusMessage = valuesStatusMessages[i].ColdStatusMessage;
            }
        }
    }

    /// <summary>
    /// Class for setting value statuses for Multi-Channel Main widget and decorator widgets.
    /// </summary>
    [ComVisible(false)]
    public class CctValuesStatus
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CctValuesStatus"/> class.
        /// </summary>
        /// <param name="valueStatus">The value status.</param>
        /// <param name="warmStatus">The warm status.</param>
        /// <param name="coldStatus">The cold status.</param>
        public CctValuesStatus(BorderStatus valueStatus, BorderStatus warmStatus, BorderStatus coldStatus)
        {
            // The constructor parameter is named valueStatus but fills ValuesStatus, which
            // SetValuesStatuses reads for the main value control.
            ValuesStatus = valueStatus;
            WarmStatus = warmStatus;
            ColdStatus = coldStatus;
        }

        /// <summary>
        /// Gets or sets the color component status.
        /// </summary>
        /// <value>
        /// The color component status.
        /// </value>
        public BorderStatus ValuesStatus { get; set; }

        /// <summary>
        /// Gets or sets the warm status.
        /// </summary>
        /// <value>
        /// The warm status.
        /// </value>
        public BorderStatus WarmStatus { get; set; }

        /// <summary>
        /// Gets or sets the cold status.
        /// </summary>
        /// <value>
        /// The cold status.
        /// </value>
        public BorderStatus ColdStatus { get; set; }
    }

    /// <summary>
    /// Class for setting value messages for Multi-Channel Main widget and decorator widgets.
    /// </summary>
    [ComVisible(false)]
    public class CctValuesStatusMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CctValuesStatusMessage"/> class.
        /// </summary>
        /// <param name="valueStatusMessage">The value status message.</param>
        /// <param name="warmStatusMessage">The warm status message.</param>
        /// <param name="coldStatusMessage">The cold status message.</param>
        public CctValuesStatusMessage(string valueStatusMessage, string warmStatusMessage, string coldStatusMessage)
        {
            // These strings are not checked here; whatever is stored reaches the decorators as is,
            // including null.
            ValueStatusMessage = valueStatusMessage;
            WarmStatusMessage = warmStatusMessage;
            ColdStatusMessage = coldStatusMessage;
        }

        /// <summary>
        /// Gets or sets the value of color component status message.
        /// </summary>
        /// <value>
        /// The value of color component status message.
        /// </value>
        public string ValueStatusMessage { get; set; }

        /// <summary>
        /// Gets or sets the warm status message.
        /// </summary>
        /// <value>
        /// The warm status message.
        /// </value>
        public string WarmStatusMessage { get; set; }

        /// <summary>
        /// Gets or sets the cold status message.
        /// </summary>
        /// <value>
        /// The cold status message.
        /// </value>
        public string ColdStatusMessage { get; set; }
    }
}
