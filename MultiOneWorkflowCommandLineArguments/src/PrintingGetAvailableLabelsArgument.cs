/*
 * Defines the "/lbl" command-line argument, which tells callers through IArgument that it should
 * not be combined with GetAvailableCommunicationInterfacePortsArgument.
 */
using CommLayerInterface.SfcToMachine;
using System;
using System.Collections.Generic;

namespace MultiOneWorkflow.CommandLineArguments
{
    class PrintingGetAvailableLabelsArgument : ArgumentBaseClass, IArgument
    {

        public const string FLAG = "/lbl";

        public PrintingGetAvailableLabelsArgument() : base(FLAG)
        {
        }

        /// <summary>
        /// Explicit interface implementation, reachable only through an IArgument reference; each
        /// call returns a new one-entry list.
        /// </summary>
        IEnumerable<Type> IArgument.NotRecommendedCombination()
        {
            List<Type> notToBeMixedArguments = new List<Type>();
            notToBeMixedArguments.Add(typeof(GetAvailableCommunicationInterfacePortsArgument));
            return notToBeMixedArguments;
        }
    }
}
