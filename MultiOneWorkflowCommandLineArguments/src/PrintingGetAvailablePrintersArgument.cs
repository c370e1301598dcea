/*
 * Defines the "/prl" command-line argument and reports, via IArgument,
 * GetAvailableCommunicationInterfacePortsArgument as the one argument type it should not be mixed
 * with.
 */
using CommLayerInterface.SfcToMachine;
using System;
using System.Collections.Generic;

namespace MultiOneWorkflow.CommandLineArguments
{
    class PrintingGetAvailablePrintersArgument : ArgumentBaseClass, IArgument
    {

        public const string FLAG = "/prl";

        /// <summary>
        /// Passes FLAG to the ArgumentBaseClass constructor; this class adds no other setup.
        /// </summary>
        public PrintingGetAvailablePrintersArgument() : base(FLAG)
        {
        }

        IEnumerable<Type> IArgument.NotRecommendedCombination()
        {
            List<Type> notToBeMixedArguments = new List<Type>();
            notToBeMixedArguments.Add(typeof(GetAvailableCommunicationInterfacePortsArgument));
            return notToBeMixedArguments;
        }
    }
}
