/*
 * Defines the "/pr" command-line argument, whose only behaviour beyond the base class is naming
 * GetAvailableCommunicationInterfacePortsArgument as a combination to avoid.
 */
using CommLayerInterface.SfcToMachine;
using System;
using System.Collections.Generic;

namespace MultiOneWorkflow.CommandLineArguments
{
    class PrintingSelectedPrinterArgument : ArgumentBaseClass, IArgument
    {

        public const string FLAG = "/pr";

        public PrintingSelectedPrinterArgument() : base(FLAG)
        {
        }

        /// <summary>
        /// Implemented explicitly, so this method is not visible on a
        /// PrintingSelectedPrinterArgument-typed variable, only through IArgument.
        /// </summary>
        IEnumerable<Type> IArgument.NotRecommendedCombination()
        {
            List<Type> notToBeMixedArguments = new List<Type>();
            notToBeMixedArguments.Add(typeof(GetAvailableCommunicationInterfacePortsArgument));
            return notToBeMixedArguments;
        }
    }
}
