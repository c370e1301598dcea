/*
 * Holds three small data types: a set of four integer dimming settings, a named resistance entry
 * with beta, resistance and series-resistor values and a read-only flag, and a status message
 * paired with a BorderStatus. The first two implement IEquatable so that instances compare by
 * their values rather than by reference.
 */
using System;
using System.Runtime.InteropServices;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public class FenraraValues : IEquatable<FenraraValues>
    {
        public FenraraValues(int startDim, int stopDim, int turnOff, int dimLevel)
        {
            StartDim = startDim;
            StopDim = stopDim;
            TurnOff = turnOff;
            DimLevel = dimLevel;
        }

        public int StartDim { get; set; }
        public int StopDim { get; set; }
        public int TurnOff { get; set; }
        public int DimLevel { get; set; }

        public bool Equals(FenraraValues other)
        {
            // Each field's comparison is folded in with &=, so the result is true only when all
            // four integers match.
            bool eq = StartDim == other.StartDim;
            eq &= StopDim == other.StopDim;
            eq &= TurnOff == other.TurnOff;
            eq &= DimLevel == other.DimLevel;
            return eq;
        }
    }

    [ComVisible(false)]
    public class Resistance : IEquatable<Resistance>
    {
        public Resistance(string name, int betaValue, int resistanceValue, bool readOnly, int seriesResistor = 0)
        {
            Name = name;
            BetaValue = betaValue;
            ResistanceValue = resistanceValue;
            ReadOnly = readOnly;
            SeriesResistor = seriesResistor;
        }

        public string Name { get; private set; }
        public int BetaValue { get; set; }
        public int ResistanceValue { get; set; }
        public int SeriesResistor { get; set; }
        /// <summary>
        /// ReadOnly can only be set through the constructor.
        /// </summary>
        public bool ReadOnly { get; private set; }

        public bool Equals(Resistance other)
        {
            // The nested conditionals act as an AND over Name, BetaValue, ResistanceValue and
            // SeriesResistor; ReadOnly is not compared, so a read-only and an editable entry with
            // equal values count as equal.
            return Name == other.Name ? BetaValue == other.BetaValue ? ResistanceValue == other.ResistanceValue ? SeriesResistor == other.SeriesResistor : false : false : false;
        }

        public override string ToString()
        {
            // Only the name is returned, so string formatting shows the name and none of the
            // numeric values.
            return Name;
        }
    }

    [ComVisible(false)]
    public class ValuesStatus
    {
        public ValuesStatus(string message, BorderStatus status)
        {
            StatusMessage = message;
            Status = status;
        }

        public string StatusMessage { get; private set; }
        public BorderStatus Status { get; private set; }
    }
}
