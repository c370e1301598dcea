using System.Data;

namespace CommLayerInterface
{
    /// <summary>
    /// Sets the dali commands 
    /// </summary>
    /// <seealso cref="Commands"/>
    public class DaliCommands : Commands
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DaliCommands"/> class.
        /// </summary>
        /// <param name="commands">The commands.</param>
        public DaliCommands(DataTable commands)
            : base(commands)
        {
            // LightControl is always created so callers can read light codes without a null check,
            // whichever constructor is used.
            LightControl = new LightControl();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DaliCommands"/> class.
        /// </summary>
        public DaliCommands()
        {
            // Without a source table an empty one is supplied so CommandsTable is never null.
            CommandsTable = new DataTable();
            LightControl = new LightControl();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the dtr.
        /// </summary>
        /// <value>The getDtr.</value>
        public int GetDtr { get; set; }

        /// <summary>
        /// Gets GetDtr1.
        /// </summary>
        /// <value>GetDtr1.</value>
        public int GetDtr1 { get; set; }

        /// <summary>
        /// Gets the GetDtr2.
        /// </summary>
        /// <value>The getDtr2.</value>
        public int GetDtr2 { get; set; }

        /// <summary>
        /// Gets the SetDtr.
        /// </summary>
        /// <value>The getDtr.</value>
        public int SetDtr { get; set; }

        /// <summary>
        /// Gets the SetDtr1.
        /// </summary>
        /// <value>The getDtr1.</value>
        public int SetDtr1 { get; set; }

        /// <summary>
        /// Gets the set DTR2.
        /// </summary>
        /// <value>The set DTR2.</value>
        public int SetDtr2 { get; set; }

        /// <summary>
        /// Gets the set DTR0 to max level.
        /// </summary>
        /// <value>The set DTR0 to max level.</value>
        public int DtrToMaxLevel { get; set; }

        /// <summary>
        /// Gets the set DTR0 to min level.
        /// </summary>
        /// <value>The set DTR0 to min level.</value>
        public int DtrToMinLevel { get; set; }

        /// <summary>
        /// Gets the set DTR0 to power on level.
        /// </summary>
        /// <value>The set DTR0 to power on level.</value>
        public int DtrToPowerOnLevel { get; set; }

        /// <summary>
        /// Gets the set DTR0 to fade time.
        /// </summary>
        /// <value>The set DTR0 to fade time.</value>
        public int DtrToFadeTime { get; set; }

        /// <summary>
        /// Gets the set DTR0 to fade rate.
        /// </summary>
        /// <value>The set DTR0 to fade rate.</value>
        public int DtrToFadeRate { get; set; }

        /// <summary>
        /// Gets the set DTR0 to system fail level.
        /// </summary>
        /// <value>The set DTR0 to system fail level.</value>
        public int DtrToSystemFailLevel { get; set; }

        /// <summary>
        /// Gets the actual level to DTR0.
        /// </summary>
        /// <value>The actual level to DTR0.</value>
        public int ActualLevelToDtr { get; set; }

        /// <summary>
        /// Gets the reset.
        /// </summary>
        /// <value>The reset.</value>
        public int Reset { get; set; }

        /// <summary>
        /// Gets the step up.
        /// </summary>
        /// <value>The step up.</value>
        public int StepUp { get; set; }

        /// <summary>
        /// Gets the step down.
        /// </summary>
        /// <value>The step down.</value>
        public int StepDown { get; set; }

        /// <summary>
        /// Gets the prolong time.
        /// </summary>
        /// <value>The prolong time.</value>
        public int ProlongTime { get; set; }

        /// <summary>
        /// Gets the function test interval.
        /// </summary>
        /// <value>
        /// The function test interval.
        /// </value>
        public int FunctionTestInterval { get; set; }

        /// <summary>
        /// Gets the duration test interval.
        /// </summary>
        /// <value>
        /// The duration test interval.
        /// </value>
        public int DurationTestInterval { get; set; }

        /// <summary>
        /// Gets the test delay time high.
        /// </summary>
        /// <value>
        /// The test delay time high.
        /// </value>
        public int TestDelayTimeHigh { get; set; }

        /// <summary>
        /// Gets the test delay time low.
        /// </summary>
        /// <value>
        /// The test delay time low.
        /// </value>
        public int TestDelayTimeLow { get; set; }

        /// <summary>
        /// Gets the test execute timeout.
        /// </summary>
        /// <value>
        /// The test execute timeout.
        /// </value>
        public int TestExecTimeout { get; set; }

        #endregion
    }
}
