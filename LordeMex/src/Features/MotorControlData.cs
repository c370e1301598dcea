/*
 * Holds motor settings as plain get/set properties, plus event arguments naming a motor type. Each
 * setting pairs a value with a BorderStatus and a message. The range settings also carry bounds.
 * Nothing here compares a value with its bounds, so each status holds only what is assigned to it.
 */
using System;

namespace LordeMex.Features
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MotorControlEventArgs : EventArgs
    {
        /// <summary>
        /// The only data a receiver gets about the event besides the sender.
        /// </summary>
        public MotorControlType MotorType { get; set; }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class MotorControlData
    {
        public bool Enable { get; set; }

        /// <summary>
        /// The Min and Max properties that follow each value bound that value.
        /// </summary>
        public int MinRange { get; set; }
        public int MinRangeMin { get; set; }
        public int MinRangeMax { get; set; }
        public BorderStatus MinRangeStatus { get; set; }
        public string MinRangeStatusMessage { get; set; }

        public int MaxRange { get; set; }
        public int MaxRangeMin { get; set; }
        public int MaxRangeMax { get; set; }
        public BorderStatus MaxRangeStatus { get; set; }
        public string MaxRangeStatusMessage { get; set; }

        public int FullRangeSteps { get; set; }
        public int FullRangeStepsMin { get; set; }
        public int FullRangeStepsMax { get; set; }
        public BorderStatus FullRangeStepsStatus { get; set; }
        public string FullRangeStepsStatusMessage { get; set; }

        /// <summary>
        /// Speed settings have no bound properties, only a status and a message.
        /// </summary>
        public int MinSpeed { get; set; }
        public BorderStatus MinSpeedStatus { get; set; }
        public string MinSpeedStatusMessage { get; set; }

        public int MaxSpeed { get; set; }
        public BorderStatus MaxSpeedStatus { get; set; }
        public string MaxSpeedStatusMessage { get; set; }

        public int CurrentSpeed { get; set; }
        public BorderStatus CurrentSpeedStatus { get; set; }
        public string CurrentSpeedStatusMessage { get; set; }
    }
}
