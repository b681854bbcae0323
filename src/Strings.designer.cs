namespace AstroMatchLite {
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire quindi ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AstroMatchLite.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite utilizzando questa classe di risorse fortemente tipizzata.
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
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Anonimo&quot;.
        /// </summary>
        internal static string Anonimo {
            get {
                return ResourceManager.GetString("Anonimo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Back&quot;.
        /// </summary>
        internal static string Back {
            get {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Crediti/Developer Credits&quot;.
        /// </summary>
        internal static string Crediti {
            get {
                return ResourceManager.GetString("Crediti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Difficoltà/Difficulty&quot;.
        /// </summary>
        internal static string Difficulty {
            get {
                return ResourceManager.GetString("Difficulty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Astromatch3&quot;.
        /// </summary>
        internal static string GameName {
            get {
                return ResourceManager.GetString("GameName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Giove/Jupiter&quot;.
        /// </summary>
        internal static string Giove {
            get {
                return ResourceManager.GetString("Giove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Grazie per aver giocato/Thank you for playing!&quot;.
        /// </summary>
        internal static string Grazie {
            get {
                return ResourceManager.GetString("Grazie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Help&quot;.
        /// </summary>
        internal static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Home Page&quot;.
        /// </summary>
        internal static string HelpMenu {
            get {
                return ResourceManager.GetString("HelpMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Time Mode&quot;.
        /// </summary>
        internal static string HelpMenu1 {
            get {
                return ResourceManager.GetString("HelpMenu1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Scegli/Choose&quot;.
        /// </summary>
        internal static string HelpScelta {
            get {
                return ResourceManager.GetString("HelpScelta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;:&quot;.
        /// </summary>
        internal static string HS {
            get {
                return ResourceManager.GetString("HS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;La Vergine Maria/Virgin Mary&quot;.
        /// </summary>
        internal static string IMMarys {
            get {
                return ResourceManager.GetString("IMMarys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Impossibile acquistare/Impossible to buy&quot;.
        /// </summary>
        internal static string Impossible_to_buy {
            get {
                return ResourceManager.GetString("Impossible_to_buy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Il gioco completo/The complete game&quot;.
        /// </summary>
        internal static string IMStandard {
            get {
                return ResourceManager.GetString("IMStandard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Acquista il gioco/Buy the game&quot;.
        /// </summary>
        internal static string IMTitle {
            get {
                return ResourceManager.GetString("IMTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Livello/Level&quot;.
        /// </summary>
        internal static string Level {
            get {
                return ResourceManager.GetString("Level", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Selezione dei livelli/Levels selection&quot;.
        /// </summary>
        internal static string LevelsSelection {
            get {
                return ResourceManager.GetString("LevelsSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Lingua/Language&quot;.
        /// </summary>
        internal static string Lingua {
            get {
                return ResourceManager.GetString("Lingua", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Caricamento in corso/Loading resources&quot;.
        /// </summary>
        internal static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Luna/Moon&quot;.
        /// </summary>
        internal static string Luna {
            get {
                return ResourceManager.GetString("Luna", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Marte/Mars&quot;.
        /// </summary>
        internal static string Marte {
            get {
                return ResourceManager.GetString("Marte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Mercurio/Mercury&quot;.
        /// </summary>
        internal static string Mercurio {
            get {
                return ResourceManager.GetString("Mercurio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Esci dal gioco/Quit the game&quot;.
        /// </summary>
        internal static string MMEndGame {
            get {
                return ResourceManager.GetString("MMEndGame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Opzioni/Options&quot;.
        /// </summary>
        internal static string MMOptions {
            get {
                return ResourceManager.GetString("MMOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Inizia il gioco/Start a game&quot;.
        /// </summary>
        internal static string MMStartGame {
            get {
                return ResourceManager.GetString("MMStartGame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Nettuno/Neptune&quot;.
        /// </summary>
        internal static string Nettuno {
            get {
                return ResourceManager.GetString("Nettuno", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;No&quot;.
        /// </summary>
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;No&quot;.
        /// </summary>
        internal static string NoBuy {
            get {
                return ResourceManager.GetString("NoBuy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Ok&quot;.
        /// </summary>
        internal static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Plutone/Pluto&quot;.
        /// </summary>
        internal static string Plutone {
            get {
                return ResourceManager.GetString("Plutone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Riconoscimenti/Awards&quot;.
        /// </summary>
        internal static string Riconoscimenti {
            get {
                return ResourceManager.GetString("Riconoscimenti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Riconoscimenti/Awards&quot;.
        /// </summary>
        internal static string RiconoscimentiTitolo {
            get {
                return ResourceManager.GetString("RiconoscimentiTitolo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Saturno/Saturn&quot;.
        /// </summary>
        internal static string Saturno {
            get {
                return ResourceManager.GetString("Saturno", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Sbloccato&quot;.
        /// </summary>
        internal static string Sbloccato {
            get {
                return ResourceManager.GetString("Sbloccato", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Seleziona&quot;.
        /// </summary>
        internal static string Select {
            get {
                return ResourceManager.GetString("Select", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Sole/Sun&quot;.
        /// </summary>
        internal static string Sole {
            get {
                return ResourceManager.GetString("Sole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Seleziona 3 simboli contigui e uguali tra loro.
        ///E&apos; una pura questione di attenzione&quot;.
        /// </summary>
        internal static string t0_1_01 {
            get {
                return ResourceManager.GetString("t0_1_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Select 3 identical adjoining symbols. 
        ///It is a matter of pure attention!&quot;.
        /// </summary>
        internal static string t0_1_02 {
            get {
                return ResourceManager.GetString("t0_1_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Seleziona 4 simboli contigui e uguali tra di loro.&quot;.
        /// </summary>
        internal static string t0_1_03 {
            get {
                return ResourceManager.GetString("t0_1_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Select 4 identical adjoining symbols.&quot;.
        /// </summary>
        internal static string t0_1_04 {
            get {
                return ResourceManager.GetString("t0_1_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Seleziona 5 o più simboli contigui e uguali tra di loro.&quot;.
        /// </summary>
        internal static string t0_1_05 {
            get {
                return ResourceManager.GetString("t0_1_05", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Select 5 or more than identical adjoining symbols.&quot;.
        /// </summary>
        internal static string t0_1_06 {
            get {
                return ResourceManager.GetString("t0_1_06", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;I simboli più rari hanno punteggi maggiori. 
        ///Non li confondere con i simboli illusori!&quot;.
        /// </summary>
        internal static string t0_1_07 {
            get {
                return ResourceManager.GetString("t0_1_07", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Rare symbols have a best score.
        ///Do not confuse them with the illusory symbols!&quot;.
        /// </summary>
        internal static string t0_1_08 {
            get {
                return ResourceManager.GetString("t0_1_08", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Seleziona i simboli con l&apos;effetto bonus 
        ///per limitare il decadimento del tempo.&quot;.
        /// </summary>
        internal static string t0_1_09 {
            get {
                return ResourceManager.GetString("t0_1_09", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Select the symbols with a bonus effect 
        ///to reduce time decayment.&quot;.
        /// </summary>
        internal static string t0_1_10 {
            get {
                return ResourceManager.GetString("t0_1_10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Ogni volta che esegui una operazione di selezione
        ///hai un bonus sul tempo in diminuzione.&quot;.
        /// </summary>
        internal static string t0_2_01 {
            get {
                return ResourceManager.GetString("t0_2_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Each time you select 
        ///you have a bonus on decaying time.&quot;.
        /// </summary>
        internal static string t0_2_02 {
            get {
                return ResourceManager.GetString("t0_2_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Aumentando la lunghezza della selezione aumenta il 
        ///bonus sul tempo scorrevole.&quot;.
        /// </summary>
        internal static string t0_2_03 {
            get {
                return ResourceManager.GetString("t0_2_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Each symbols by couple increases the best time to win as well.&quot;.
        /// </summary>
        internal static string t0_2_04 {
            get {
                return ResourceManager.GetString("t0_2_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Incrementa fino a raggiungere il bonus massimo per ogni 
        ///simbolo, di seguito il prospetto dei bonus per ogni simbolo.&quot;.
        /// </summary>
        internal static string t0_2_05 {
            get {
                return ResourceManager.GetString("t0_2_05", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Increasing the selection length you increases the
        ///best time to win.&quot;.
        /// </summary>
        internal static string t0_2_06 {
            get {
                return ResourceManager.GetString("t0_2_06", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Increment to maximum bonus for each symbol, this below is the bonus scheme.&quot;.
        /// </summary>
        internal static string t0_2_07 {
            get {
                return ResourceManager.GetString("t0_2_07", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Gli effetti degli asteroidi drammaticamente variano
        ///il tempo del gioco.&quot;.
        /// </summary>
        internal static string t0_2_08 {
            get {
                return ResourceManager.GetString("t0_2_08", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Asteroids effect dramatically varies the game time.&quot;.
        /// </summary>
        internal static string t0_2_09 {
            get {
                return ResourceManager.GetString("t0_2_09", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Vuoi sapere quali sono?&quot;.
        /// </summary>
        internal static string t0_2_10 {
            get {
                return ResourceManager.GetString("t0_2_10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Sole: Nulla.
        ///Luna: Lo schermo oscilla in modo verticale per il tempo dell&apos;effetto.
        ///Mercurio: Lo schermo oscilla in modo orizzontale per il tempo dell&apos;effetto.
        ///Venere: Il frame rate  varia per il tempo dell&apos;effetto.&quot;.
        /// </summary>
        internal static string t0_2_11 {
            get {
                return ResourceManager.GetString("t0_2_11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Sun: No effect.
        ///Moon: The sceen rotates for the effect time.
        ///Mercury: The screen vibrates for the effect time.
        ///Venus: The frame rate vibrates for the effect time.&quot;.
        /// </summary>
        internal static string t0_2_12 {
            get {
                return ResourceManager.GetString("t0_2_12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Marte: Accelera lo scorrimento del tempo per il tempo 
        ///dell&apos;effetto.
        ///Giove: La velocità dello scorrimento del tempo accelera e decelera per il tempo dell&apos;effetto.
        ///Saturno: Il tempo scorre all&apos;indietro per il tempo dell&apos;effetto.
        ///Urano: Gli elementi sullo schermo fanno scambi di posizione per il tempo dell&apos;effetto.&quot;.
        /// </summary>
        internal static string t0_2_13 {
            get {
                return ResourceManager.GetString("t0_2_13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Mars: Accelerates the time decrease for the effect time.
        ///Jupiter: The style of time decayment accelerates and slows down.
        ///Saturn: The time goes retrogade.
        ///Urano: Element on screen swaps random for the effect time.&quot;.
        /// </summary>
        internal static string t0_2_14 {
            get {
                return ResourceManager.GetString("t0_2_14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Nettuno: Il tempo scorre con una velocità media stabile, selezionare 
        ///simboli contigui apporta un tempo fisso di crescita.
        ///Plutone: Lo schermo si rimescola in modo del tutto causale.&quot;.
        /// </summary>
        internal static string t0_2_15 {
            get {
                return ResourceManager.GetString("t0_2_15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Neptune: Time goes at the same rate of time.
        ///Pluto: The shields reshufle randomically.&quot;.
        /// </summary>
        internal static string t0_2_16 {
            get {
                return ResourceManager.GetString("t0_2_16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Simboli uguali adiacenti saranno automaticamente
        ///selezionati.&quot;.
        /// </summary>
        internal static string t0_3_01 {
            get {
                return ResourceManager.GetString("t0_3_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Identical adjoining symbols will be automatically selected.&quot;.
        /// </summary>
        internal static string t0_3_02 {
            get {
                return ResourceManager.GetString("t0_3_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Puoi disabilitare opzioni singole o elementi, deselezionandoli&quot;.
        /// </summary>
        internal static string t0_3_03 {
            get {
                return ResourceManager.GetString("t0_3_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;You can disable single option by deselecting it&quot;.
        /// </summary>
        internal static string t0_3_04 {
            get {
                return ResourceManager.GetString("t0_3_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Ripetere un livello precedentemente completato con successo
        ///potrebbe conferirti più punti.&quot;.
        /// </summary>
        internal static string t0_3_05 {
            get {
                return ResourceManager.GetString("t0_3_05", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Repeating a level already successfully completed may give you more points.&quot;.
        /// </summary>
        internal static string t0_3_06 {
            get {
                return ResourceManager.GetString("t0_3_06", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;E&apos; possibile anche rifare i livelli perdenti, ma se finisci il 
        ///tempo il livello è considerato perso a tutti gli effetti.&quot;.
        /// </summary>
        internal static string t0_3_07 {
            get {
                return ResourceManager.GetString("t0_3_07", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;It is possible to repeat also a previously failed level, but yofr repetition 
        ///is considered a fail if time ran out.&quot;.
        /// </summary>
        internal static string t0_3_08 {
            get {
                return ResourceManager.GetString("t0_3_08", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Con l&apos;opzione shield puoi usare gli scudi per riparare il lancio delle
        ///astronavi, viene usato uno scudo per volta.&quot;.
        /// </summary>
        internal static string t0_3_09 {
            get {
                return ResourceManager.GetString("t0_3_09", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;With shield option you can use shields to repair 
        ///damaged launchpad of spaceships colliders.&quot;.
        /// </summary>
        internal static string t0_3_10 {
            get {
                return ResourceManager.GetString("t0_3_10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Devi sgomberare lo schermo prima che si verifichi un evento &apos;LockDown&apos;.
        ///Se si genera un &apos;LockDown&apos; il tempo si ferma e il giocatore può solo eliminare gli asteroidi.
        ///Quando tutti gli asteroidi sono scomparsi dallo schermo il gioco riprende.&quot;.
        /// </summary>
        internal static string t1_1_01 {
            get {
                return ResourceManager.GetString("t1_1_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;You need to remove all the asteroids before any &apos;LockDown&apos; events fires.
        ///If a &apos;LockDown&apos; event fires the timer stops and the player can only select asteroids for removal.
        ///When all asteroids are removed from the screen the timer resumes.&quot;.
        /// </summary>
        internal static string t1_1_02 {
            get {
                return ResourceManager.GetString("t1_1_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Se uno degli asteroidi entra nell&apos;orbita diventa rovente, devi toglierlo 
        ///immediatamente.&quot;.
        /// </summary>
        internal static string t1_1_03 {
            get {
                return ResourceManager.GetString("t1_1_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;If one of the asteroids enteright the Orbit ring it turns red and gets to overload, 
        ///it has to be taken away as soon as possible.&quot;.
        /// </summary>
        internal static string t1_1_04 {
            get {
                return ResourceManager.GetString("t1_1_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Se ci sono più asteroidi nell&apos;area il sovraccarico viene diviso fra di essi.&quot;.
        /// </summary>
        internal static string t1_1_05 {
            get {
                return ResourceManager.GetString("t1_1_05", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;If more asteroids in the area overload is splitted.&quot;.
        /// </summary>
        internal static string t1_1_06 {
            get {
                return ResourceManager.GetString("t1_1_06", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Il tempo di sovraccarico è 75 secondi.&quot;.
        /// </summary>
        internal static string t1_1_07 {
            get {
                return ResourceManager.GetString("t1_1_07", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Overload timout is 75 seconds.&quot;.
        /// </summary>
        internal static string t1_1_08 {
            get {
                return ResourceManager.GetString("t1_1_08", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Per liberare il percorso di 1 cella devi selezionare all&apos;inizio del percorso
        ///almeno 3 elementi identici.&quot;.
        /// </summary>
        internal static string t1_1_09 {
            get {
                return ResourceManager.GetString("t1_1_09", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;The lenght of the way is always 3 cells, and there is no way to change it.&quot;.
        /// </summary>
        internal static string t1_1_10 {
            get {
                return ResourceManager.GetString("t1_1_10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Devi togliere tutti gli asteroidi che entrano nella orbita prima di sovraccaricarla.
        ///Hai a disposizione 75 secondi per ogni asteroide.&quot;.
        /// </summary>
        internal static string t1_2_01 {
            get {
                return ResourceManager.GetString("t1_2_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;You need to removal all the asteroids from the orbit ring before it is overloaded.
        ///You have 75 seconds aviable for every asteroids you need to erase.&quot;.
        /// </summary>
        internal static string t1_2_02 {
            get {
                return ResourceManager.GetString("t1_2_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Devi selezionare tutti gli elementi a bonus PowerUP prima del decadimento del 
        ///tempo totale.&quot;.
        /// </summary>
        internal static string t1_2_03 {
            get {
                return ResourceManager.GetString("t1_2_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;You need to select all the bonus PowerUP elements before the total time decays.&quot;.
        /// </summary>
        internal static string t1_2_04 {
            get {
                return ResourceManager.GetString("t1_2_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;I bonus sono evidenziati da un alone blu.&quot;.
        /// </summary>
        internal static string t1_2_05 {
            get {
                return ResourceManager.GetString("t1_2_05", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;The power up bonus elements are higlighted with a blue halo.&quot;.
        /// </summary>
        internal static string t1_2_06 {
            get {
                return ResourceManager.GetString("t1_2_06", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Alcuni bonus si attivano solo selezionandone un certo numero o di un certo simbolo.&quot;.
        /// </summary>
        internal static string t1_2_07 {
            get {
                return ResourceManager.GetString("t1_2_07", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Some bonus is activated only selecting them in a particular ammount or of a certain symbol.&quot;.
        /// </summary>
        internal static string t1_2_08 {
            get {
                return ResourceManager.GetString("t1_2_08", resourceCulture);
            }
        }
        
        internal static string t1_2_09 {
            get {
                return ResourceManager.GetString("t1_2_09", resourceCulture);
            }
        }
        
        internal static string t1_2_10 {
            get {
                return ResourceManager.GetString("t1_2_10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Completa le prime due righe tra il primo simbolo e la colonna a sinistra, o constatene il completamento.&quot;.
        /// </summary>
        internal static string t1_3_01 {
            get {
                return ResourceManager.GetString("t1_3_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Complete the first two rows between the first symbol and the left column, or check the end.&quot;.
        /// </summary>
        internal static string t1_3_02 {
            get {
                return ResourceManager.GetString("t1_3_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Se il simbolo non finisce sulla colonna sinistra ma nella riga c&apos;è un elemento vuoto, puoi usarlo lo stesso.&quot;.
        /// </summary>
        internal static string t1_3_03 {
            get {
                return ResourceManager.GetString("t1_3_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;If the symbol don&apos;t reach the left column but there is a free cell you can use it anyway.&quot;.
        /// </summary>
        internal static string t1_3_04 {
            get {
                return ResourceManager.GetString("t1_3_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;E&apos; possibile scegliere fra semplice, facile, normale, difficile.&quot;.
        /// </summary>
        internal static string t1_3_05 {
            get {
                return ResourceManager.GetString("t1_3_05", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;It is possible to choose among simple, easy, normal, hard&quot;.
        /// </summary>
        internal static string t1_3_06 {
            get {
                return ResourceManager.GetString("t1_3_06", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;La sfida consiste nel fare più punti vincendo il livello, ogni effetto negativo ti fa perdere 
        ///il livello.&quot;.
        /// </summary>
        internal static string t1_3_07 {
            get {
                return ResourceManager.GetString("t1_3_07", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;The challenge you have is to get more score winning the level, every counter-effect lose the level.&quot;.
        /// </summary>
        internal static string t1_3_08 {
            get {
                return ResourceManager.GetString("t1_3_08", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Quando vinci il livello sommi ciò che hai fatto di buono a quello che hai mostrato in difetto.
        ///Ogni mancanza che hai mostrato ti viene tolta dai punti fatti.&quot;.
        /// </summary>
        internal static string t1_3_09 {
            get {
                return ResourceManager.GetString("t1_3_09", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;When you win the level, the good you did plus negative effects, and what you done wrong are subtracted.
        ///Every fail to do the level correctly is substracted from your points.&quot;.
        /// </summary>
        internal static string t1_3_10 {
            get {
                return ResourceManager.GetString("t1_3_10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Informazioni&quot;.
        /// </summary>
        internal static string TitoloHelp {
            get {
                return ResourceManager.GetString("TitoloHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Trofei/Trophys&quot;.
        /// </summary>
        internal static string TitoloTrofei {
            get {
                return ResourceManager.GetString("TitoloTrofei", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Urano/Uranus&quot;.
        /// </summary>
        internal static string Urano {
            get {
                return ResourceManager.GetString("Urano", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Venere/Venus&quot;.
        /// </summary>
        internal static string Venere {
            get {
                return ResourceManager.GetString("Venere", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a &quot;Si&quot;.
        /// </summary>
        internal static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
