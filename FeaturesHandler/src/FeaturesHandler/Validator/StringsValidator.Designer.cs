namespace FeaturesHandler.Validator {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class StringsValidator {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StringsValidator() {
        }

        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager Resources {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FeaturesHandler.Validator.StringsValidator", typeof(StringsValidator).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo ResourceCulture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string BackgroundLightEcoMessage {
            get {
                return Resources.GetString("BackgroundLevelShouldBeHigherThanEcoLevel", resourceCulture);
            }
        }

        internal static string EcoLevelTuningMessage {
            get {
                return Resources.GetString("EcoLevelShouldBeHigherThanFieldTaskTuningValue", resourceCulture);
            }
        }

        internal static string EcoLevelTuningOnlyMessage {
            get {
                return Resources.GetString("EcoLevelShouldBeHigherThanFieldTaskTuningValueConstant", resourceCulture);
            }
        }

        internal static string EcoLevelBackgroundMessage {
            get {
                return Resources.GetString("EcoLevelShouldBeLowerThanBackgroundLightLevel", resourceCulture);
            }
        }

        internal static string TuningValueMessage {
            get {
                return Resources.GetString("FieldTaskTuningShouldBeLowerThanEcoLevel", resourceCulture);
            }
        }

        internal static string ViewModelMissingMessage {
            get {
                return Resources.GetString("ValidationOfSyrovioRulesNotMatchingTheInterface", resourceCulture);
            }
        }
    }
}
