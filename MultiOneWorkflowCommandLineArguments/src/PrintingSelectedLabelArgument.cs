/*
 * Defines the "/lb" command-line argument, which lists
 * GetAvailableCommunicationInterfacePortsArgument as a not-recommended companion through its
 * explicit IArgument member.
 */
using CommLayerInterface.SfcToMachine;
using System;
using System.Collections.Generic;

namespace MultiOneWorkflow.CommandLineArguments
{
    class PrintingSelectedLabelArgument : ArgumentBaseClass, IArgument
    {

        public const string FLAG = "/lb";

        public PrintingSelectedLabelArgument() : base(FLAG)
        {
        }

        /// <summary>
        /// The returned list holds exactly one type and is rebuilt on every call, so changes a
        /// caller makes to it do not affect later calls.
        /// </summary>
        IEnumerable<Type> IArgument.NotRecommendedCombination()
        {
            List<Type> notToBeMixedArguments = new List<Type>();
            notToBeMixedArguments.Add(typeof(GetAvailableCommunicationInterfacePortsArgument));
            return notToBeMixedArguments;
        }
    }
}
