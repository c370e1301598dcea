using DatabaseHandler;
using System.Collections.Generic;

namespace DaliCommunicationModule
{
    public static class DaliCommunicationFactory
    {
        private static readonly List<string> _neededDlls = new List<string>();

        #region Public Methods
        /// <summary>
        /// A factory method that creates a IDaliCommunicationModule object.
        /// </summary>
        /// <returns>Returns a IDaliCommunicationModule instance.</returns>
        public static IDaliCommunicationModule CreateDaliCommunicationModule()
        {
            // Dynamic loading is enabled before any module type is built, so the assemblies named
            // in the list can be resolved when those types are created.
            LoadEmbeddedDlls();
            return CreateDaliCommunicationModuleInstance();
        }

        public static CommLayerInterface.ICommHandler CreateDaliCommHandler()
        {
            // Each call builds a fresh communication module and pairs it with the shared database
            // handler instance.
            CommLayerInterface.ICommHandler communicationHandler = new DaliCommLayer(MemoryBanksDatabaseHandler.Instance, CreateDaliCommunicationModule());
            return communicationHandler;
        }

        public static void LoadEmbeddedDlls()
        {
            _neededDlls.Add("Utility.dll");
            _neededDlls.Add(StringLookup.ta(16736));
            _neededDlls.Add(StringLookup.ta(16728));
            _neededDlls.Add(StringLookup.ta(17107));
            _neededDlls.Add(StringLookup.ta(17101));
            _neededDlls.Add(StringLookup.ta(17059));
            _neededDlls.Add(StringLookup.ta(16711));
            _neededDlls.Add(StringLookup.ta(16754));
            _neededDlls.Add(StringLookup.ta(17091));
            // The executing assembly and the "DaliCommunicationModule" name are passed with the
            // list to tell the helper where the embedded libraries live.
            Utility.AssemblyLoading.EnableDynamicLoadingForDlls(System.Reflection.Assembly.GetExecutingAssembly(), _neededDlls, "DaliCommunicationModule");
        }
        #endregion

        #region Initialization
        /// <summary>
        /// A method that initializes a DaliCommunicationModule class.
        /// </summary>
        /// <returns>Returns a object.</returns>
        private static IDaliCommunicationModule CreateDaliCommunicationModuleInstance()
        {
            // A single adapter list is shared by all four modules, so they all work through the
            // same DaliController.
            List<DaliIoHandler> daliAdapters = new List<DaliIoHandler>
            {
                new DaliController()
            };

            CommandSender serialModule = new CommandSender(daliAdapters);
            DaliModule memoryModule = new DaliCommunicator(daliAdapters);
            // The bus controller takes the memory module as well, so the memory module must be
            // created first.
            DaliBusController legacyModule = new DaliBusController(daliAdapters, memoryModule);
            IDaliCommunicationModule daliCommunicationModule = new DaliCommunicationService(daliAdapters, memoryModule, legacyModule, serialModule);

            return daliCommunicationModule;
        }
        #endregion
    }
}
