namespace SleepyBaby.Resx {
    /// <summary>
    ///  Classe de recurso fortemente tipado, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // StronglyTypedResourceBuilder Esta classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente com a
    // opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        /// <summary>
        ///  Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SleepyBaby.Resx.AppResources", typeof(AppResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///  Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///  pesquisas de recursos que usam esta classe de recurso fortemente tipado.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string _alertDownloadComplete {
            get {
                return ResourceManager.GetString("_alertDownloadComplete", resourceCulture);
            }
        }
        
        internal static string _alertDownloadNotComplete {
            get {
                return ResourceManager.GetString("_alertDownloadNotComplete", resourceCulture);
            }
        }
        
        internal static string _alertDownloadStart {
            get {
                return ResourceManager.GetString("_alertDownloadStart", resourceCulture);
            }
        }
        
        internal static string _alertDownloadWait {
            get {
                return ResourceManager.GetString("_alertDownloadWait", resourceCulture);
            }
        }
        
        internal static string _alertFavoriteAdd {
            get {
                return ResourceManager.GetString("_alertFavoriteAdd", resourceCulture);
            }
        }
        
        internal static string _alertFavoriteRemove {
            get {
                return ResourceManager.GetString("_alertFavoriteRemove", resourceCulture);
            }
        }
        
        internal static string _alertFeedback {
            get {
                return ResourceManager.GetString("_alertFeedback", resourceCulture);
            }
        }
        
        internal static string _alertRefresh {
            get {
                return ResourceManager.GetString("_alertRefresh", resourceCulture);
            }
        }
        
        internal static string _alertWaitMessage {
            get {
                return ResourceManager.GetString("_alertWaitMessage", resourceCulture);
            }
        }
        
        internal static string _btnRandomize {
            get {
                return ResourceManager.GetString("_btnRandomize", resourceCulture);
            }
        }
        
        internal static string _buttonPurchaseApp {
            get {
                return ResourceManager.GetString("_buttonPurchaseApp", resourceCulture);
            }
        }
        
        internal static string _buttonRateApp {
            get {
                return ResourceManager.GetString("_buttonRateApp", resourceCulture);
            }
        }
        
        internal static string _buttonUpdateApp {
            get {
                return ResourceManager.GetString("_buttonUpdateApp", resourceCulture);
            }
        }
        
        internal static string _controlBackground {
            get {
                return ResourceManager.GetString("_controlBackground", resourceCulture);
            }
        }
        
        internal static string _controlIsplaying {
            get {
                return ResourceManager.GetString("_controlIsplaying", resourceCulture);
            }
        }
        
        internal static string _controlLoading {
            get {
                return ResourceManager.GetString("_controlLoading", resourceCulture);
            }
        }
        
        internal static string _controlOnline {
            get {
                return ResourceManager.GetString("_controlOnline", resourceCulture);
            }
        }
        
        internal static string _controlTheme {
            get {
                return ResourceManager.GetString("_controlTheme", resourceCulture);
            }
        }
        
        internal static string _labelDuration {
            get {
                return ResourceManager.GetString("_labelDuration", resourceCulture);
            }
        }
        
        internal static string _labelPurchase {
            get {
                return ResourceManager.GetString("_labelPurchase", resourceCulture);
            }
        }
        
        internal static string _labelRate {
            get {
                return ResourceManager.GetString("_labelRate", resourceCulture);
            }
        }
        
        internal static string _labelSearch {
            get {
                return ResourceManager.GetString("_labelSearch", resourceCulture);
            }
        }
        
        internal static string _labelVersion {
            get {
                return ResourceManager.GetString("_labelVersion", resourceCulture);
            }
        }
        
        internal static string _titleSettings {
            get {
                return ResourceManager.GetString("_titleSettings", resourceCulture);
            }
        }
        
        internal static string CategoryClassical {
            get {
                return ResourceManager.GetString("CategoryClassical", resourceCulture);
            }
        }
        
        internal static string CategoryLullably {
            get {
                return ResourceManager.GetString("CategoryLullably", resourceCulture);
            }
        }
        
        internal static string CategoryOnline {
            get {
                return ResourceManager.GetString("CategoryOnline", resourceCulture);
            }
        }
        
        internal static string CategoryRelaxing {
            get {
                return ResourceManager.GetString("CategoryRelaxing", resourceCulture);
            }
        }
        
        internal static string CategoryWhiteNoise {
            get {
                return ResourceManager.GetString("CategoryWhiteNoise", resourceCulture);
            }
        }
        
        internal static string SoundBathTime {
            get {
                return ResourceManager.GetString("SoundBathTime", resourceCulture);
            }
        }
        
        internal static string SoundBedTime {
            get {
                return ResourceManager.GetString("SoundBedTime", resourceCulture);
            }
        }
        
        internal static string SoundBlender {
            get {
                return ResourceManager.GetString("SoundBlender", resourceCulture);
            }
        }
        
        internal static string SoundBreastfeeding {
            get {
                return ResourceManager.GetString("SoundBreastfeeding", resourceCulture);
            }
        }
        
        internal static string SoundCalmingMozart {
            get {
                return ResourceManager.GetString("SoundCalmingMozart", resourceCulture);
            }
        }
        
        internal static string SoundCalmingMozart2 {
            get {
                return ResourceManager.GetString("SoundCalmingMozart2", resourceCulture);
            }
        }
        
        internal static string SoundDreamingAngel {
            get {
                return ResourceManager.GetString("SoundDreamingAngel", resourceCulture);
            }
        }
        
        internal static string SoundDryer {
            get {
                return ResourceManager.GetString("SoundDryer", resourceCulture);
            }
        }
        
        internal static string SoundFan {
            get {
                return ResourceManager.GetString("SoundFan", resourceCulture);
            }
        }
        
        internal static string SoundGoesToSleep {
            get {
                return ResourceManager.GetString("SoundGoesToSleep", resourceCulture);
            }
        }
        
        internal static string SoundGoodNightForYou {
            get {
                return ResourceManager.GetString("SoundGoodNightForYou", resourceCulture);
            }
        }
        
        internal static string SoundHeater {
            get {
                return ResourceManager.GetString("SoundHeater", resourceCulture);
            }
        }
        
        internal static string SoundHushLittleBaby {
            get {
                return ResourceManager.GetString("SoundHushLittleBaby", resourceCulture);
            }
        }
        
        internal static string SoundLittleCat {
            get {
                return ResourceManager.GetString("SoundLittleCat", resourceCulture);
            }
        }
        
        internal static string SoundLullablyGoodnight {
            get {
                return ResourceManager.GetString("SoundLullablyGoodnight", resourceCulture);
            }
        }
        
        internal static string SoundLullabySarabandeHandel {
            get {
                return ResourceManager.GetString("SoundLullabySarabandeHandel", resourceCulture);
            }
        }
        
        internal static string SoundMotor {
            get {
                return ResourceManager.GetString("SoundMotor", resourceCulture);
            }
        }
        
        internal static string SoundMozartForBabies {
            get {
                return ResourceManager.GetString("SoundMozartForBabies", resourceCulture);
            }
        }
        
        internal static string SoundOcean {
            get {
                return ResourceManager.GetString("SoundOcean", resourceCulture);
            }
        }
        
        internal static string SoundPrettyLittleHorses {
            get {
                return ResourceManager.GetString("SoundPrettyLittleHorses", resourceCulture);
            }
        }
        
        internal static string SoundPureNoise1 {
            get {
                return ResourceManager.GetString("SoundPureNoise1", resourceCulture);
            }
        }
        
        internal static string SoundPureNoise2 {
            get {
                return ResourceManager.GetString("SoundPureNoise2", resourceCulture);
            }
        }
        
        internal static string SoundPureNoise3 {
            get {
                return ResourceManager.GetString("SoundPureNoise3", resourceCulture);
            }
        }
        
        internal static string SoundRain {
            get {
                return ResourceManager.GetString("SoundRain", resourceCulture);
            }
        }
        
        internal static string SoundRefrigerator {
            get {
                return ResourceManager.GetString("SoundRefrigerator", resourceCulture);
            }
        }
        
        internal static string SoundRelaxingPiano {
            get {
                return ResourceManager.GetString("SoundRelaxingPiano", resourceCulture);
            }
        }
        
        internal static string SoundRockByeBaby {
            get {
                return ResourceManager.GetString("SoundRockByeBaby", resourceCulture);
            }
        }
        
        internal static string SoundShower {
            get {
                return ResourceManager.GetString("SoundShower", resourceCulture);
            }
        }
        
        internal static string SoundSleepProblems {
            get {
                return ResourceManager.GetString("SoundSleepProblems", resourceCulture);
            }
        }
        
        internal static string SoundSoothingRelaxing {
            get {
                return ResourceManager.GetString("SoundSoothingRelaxing", resourceCulture);
            }
        }
        
        internal static string SoundStorm {
            get {
                return ResourceManager.GetString("SoundStorm", resourceCulture);
            }
        }
        
        internal static string SoundStream {
            get {
                return ResourceManager.GetString("SoundStream", resourceCulture);
            }
        }
        
        internal static string SoundSweetDreams {
            get {
                return ResourceManager.GetString("SoundSweetDreams", resourceCulture);
            }
        }
        
        internal static string SoundTwinkleLittleStar {
            get {
                return ResourceManager.GetString("SoundTwinkleLittleStar", resourceCulture);
            }
        }
        
        internal static string SoundUnderwater {
            get {
                return ResourceManager.GetString("SoundUnderwater", resourceCulture);
            }
        }
        
        internal static string SoundVacuum {
            get {
                return ResourceManager.GetString("SoundVacuum", resourceCulture);
            }
        }
        
        internal static string SoundWaterBoiling {
            get {
                return ResourceManager.GetString("SoundWaterBoiling", resourceCulture);
            }
        }
        
        internal static string SoundWaterfall {
            get {
                return ResourceManager.GetString("SoundWaterfall", resourceCulture);
            }
        }
        
        internal static string SoundWaves {
            get {
                return ResourceManager.GetString("SoundWaves", resourceCulture);
            }
        }
        
        internal static string SoundZenMusic {
            get {
                return ResourceManager.GetString("SoundZenMusic", resourceCulture);
            }
        }
    }
}
