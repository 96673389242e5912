/*
 * Holds all on-screen text as public static strings and fills them together for one of seven
 * languages. setLanguage checks a lowercase language name against the fixed list in s_aLanguages
 * and stores the resolved name in CMain.s_szLang. It then runs the matching private _setLang
 * method, falling back to English for any name not in the list. Each of the seven setters assigns
 * all 40 text fields, so a later call replaces every string from the previous language. Until
 * setLanguage has run once, every text field is null, as for any unassigned static string.
 */
using System.Collections.Generic;
using UnityEngine;

public static class CLang {
		
		/// <summary>
		/// Lists the names setLanguage accepts, and the first entry, english, is the fallback.
		/// LANGUAGE_0 to LANGUAGE_6 are compile-time constants, so the array gets their values even
		/// though it is declared above them.
		/// </summary>
		public static string[] s_aLanguages = {LANGUAGE_0, LANGUAGE_1, LANGUAGE_2, LANGUAGE_3, LANGUAGE_4, LANGUAGE_5, LANGUAGE_6};
		
		/// <summary>
		/// The comparison against these lowercase names is case-sensitive, so callers must
		/// lowercase first. CMain does this with the system language, so SystemLanguage.Italian
		/// becomes "italian" and matches LANGUAGE_1.
		/// </summary>
		public const string LANGUAGE_0 = "english";
        public const string LANGUAGE_1 = "italian"; 
        public const string LANGUAGE_2 = "french";
        public const string LANGUAGE_3 = "spanish";
        public const string LANGUAGE_4 = "portuguese";
        public const string LANGUAGE_5 = "german";
        public const string LANGUAGE_6 = "dutch";
		
        /// <summary>
        /// Every field from here down to TEXT_THINKING is assigned by each _setLang method. A field
        /// added later needs a line in all seven setters, or it stays null or keeps the previous
        /// language's text after a switch.
        /// </summary>
        public static string TEXT_LANG;
        public static string TEXT_LOGIN;
		
        public static string TEXT_SOCIAL;
		public static string TEXT_ADS_FREE;
        public static string TEXT_OPTIONS;
		public static string TEXT_SURE_BUY;
		public static string TEXT_OOPS;
		
        /// <summary>
        /// TEXT_GOOGLE and TEXT_FACEBOOK hold the same text in every setter. They are still
        /// assigned in each one, like every field, so each setter stays complete.
        /// </summary>
        public static string TEXT_GOOGLE;
        public static string TEXT_FACEBOOK;
        public static string TEXT_ACHIEVEMENTS;
        public static string TEXT_LEADERBOARD;
        public static string TEXT_PLAY;

        public static string TEXT_CREDITS;
		public static string TEXT_EXIT;
        public static string TEXT_HINT;
        public static string TEXT_TITLE_EXIT_FROM_GAME;
		public static string TEXT_MSG_EXIT_FROM_GAME;
        public static string TEXT_LOADING;

        public static string TEXT_DIFF_0;
        public static string TEXT_DIFF_1;
        public static string TEXT_DIFF_2;
        public static string TEXT_CONGRATULATIONS;

        public static string TEXT_ERR_CALL_TITLE;
        public static string TEXT_ERR_CALL_MSG;

        /// <summary>
        /// Uses sentence case while most other fields are upper case. FACEBOOK_TEXT_THINKYOU ends
        /// with a space and FACEBOOK_TEXT_SCORE starts with one, in every language, so text joined
        /// onto either keeps a word gap.
        /// </summary>
        public static string FACEBOOK_TEXT_MYHIGHSCORE;
        public static string FACEBOOK_TEXT_THINKYOU;
        public static string FACEBOOK_TEXT_SCORE;
        public static string FACEBOOK_TEXT_COMEPLAY;
        
        public static string TEXT_VIDEO_NOT_READY;
        
        /// <summary>
        /// Five of the non-English setters assign the same English sentence here as _setLang0. Each
        /// is a separate literal, so editing one leaves the others as they are.
        /// </summary>
        public static string TEXT_GAMECENTER_NOT_READY;
        public static string TEXT_SHOP_NOT_READY;
        
        public static string TEXT_GAME_MODE;
        public static string TEXT_PROMOTION;
        
        /// <summary>
        /// Chess state and result texts. TEXT_CHECKMATE and TEXT_STALEMATE hold the same English
        /// word in every setter.
        /// </summary>
        public static string TEXT_CHECK;
        public static string TEXT_CHECKMATE;
        public static string TEXT_DRAW;
        public static string TEXT_STALEMATE;
        public static string TEXT_WHITE_WINS;
        public static string TEXT_BLACK_WINS;
        
        public static string TEXT_THINKING;
        
		
		private static Dictionary<string,int> s_dicLanguages;
		
		/// <summary>
		/// The loop decides which name is stored in CMain.s_szLang, and the switch on the raw
		/// argument decides which setter runs. Both agree, because only a name found in
		/// s_aLanguages matches a case, and anything else falls to English in both steps. For
		/// example, "spanish" stores "spanish" and runs _setLang3, while "Spanish" or "russian"
		/// stores "english" and runs _setLang0. A null argument matches no entry, and a switch on a
		/// null string goes to default, so null also gives English.
		/// </summary>
		public static void setLanguage(string szLang){
            // Starts from the fallback, so an unknown name leaves English in place.
            string szLangTmp = s_aLanguages[0];

            // No break is needed, because the entries are distinct and at most one can match.
            for (int i = 0; i < s_aLanguages.Length; i++){
                if (szLang == s_aLanguages[i]){
                	szLangTmp = szLang;
                }
            }
            
            string szLanguageTmp = szLangTmp.ToLower();
			// Writes the resolved name into CMain's shared static. After a fallback,
			// CMain.s_szLang reads "english" instead of the unmatched system language name CMain
			// stored before calling here.
			CMain.s_szLang = szLanguageTmp;
			
			// Each case pairs LANGUAGE_n with _setLangn. Adding a language takes a new constant,
			// an array entry, a case here and a setter that fills every text field.
			switch(szLang) {
				case LANGUAGE_0:{
					_setLang0();
					break;
				}
				case LANGUAGE_1:{
					_setLang1();
					break;
				}
				case LANGUAGE_2:{
					_setLang2();
					break;
				}
				case LANGUAGE_3:{
					_setLang3();
					break;
				}
				case LANGUAGE_4:{
					_setLang4();
					break;
				}
				case LANGUAGE_5:{
					_setLang5();
					break;
				}
				case LANGUAGE_6:{
					_setLang6();
					break;
				}
				// Names outside the list land here and get English, matching the fallback stored
				// in CMain.s_szLang above. This includes null and differently cased names.
				default:{
					_setLang0();
					break;
				}
			}
		}
		
		/// <summary>
		/// English set, run for "english" and for every unmatched name. Each line here has a
		/// counterpart in the other six setters, so a wording change applies only to English.
		/// </summary>
		private static void _setLang0(){
            TEXT_LANG = "LANGUAGE";
            TEXT_LOGIN = "LOGIN";

            TEXT_SOCIAL = "SOCIAL";
            TEXT_ADS_FREE = "ADS FREE";
            TEXT_OPTIONS = "OPTIONS";
			TEXT_SURE_BUY = "DO YOU REALLY WANT TO BUY THIS ITEM?";
            TEXT_OOPS = "OOPS!!!";
			
            TEXT_GOOGLE = "GOOGLE";
            TEXT_FACEBOOK = "FACEBOOK";
            TEXT_ACHIEVEMENTS = "ACHIEVEMENTS";
            TEXT_LEADERBOARD = "LEADERBOARD";

            TEXT_PLAY = "PLAY";

            TEXT_CREDITS = "CREDITS";
            TEXT_EXIT = "EXIT";
            TEXT_HINT = "HINT";
            TEXT_TITLE_EXIT_FROM_GAME = "WARNING";
            TEXT_MSG_EXIT_FROM_GAME = "DO YOU REALLY WANT TO LEAVE THE GAME?";
            TEXT_LOADING = "PLEASE WAIT...";

            TEXT_DIFF_0 = "EASY";
            TEXT_DIFF_1 = "MEDIUM";
            TEXT_DIFF_2 = "HARD";
            TEXT_CONGRATULATIONS = "CONGRATULATIONS!";
            

            TEXT_ERR_CALL_TITLE = "CONNECTION ERROR";
            TEXT_ERR_CALL_MSG = "UNABLE TO CONNECT TO THE SERVER TO EXECUTE THE REQUIRED OPERATION!";

            FACEBOOK_TEXT_MYHIGHSCORE = "My High Score";
            // The trailing space pairs with the leading space of FACEBOOK_TEXT_SCORE. Removing
            // either runs joined words together.
            FACEBOOK_TEXT_THINKYOU = "Think you can beat my ";
            FACEBOOK_TEXT_SCORE = " points?";
            FACEBOOK_TEXT_COMEPLAY = "Come play this great game!";
            
            TEXT_VIDEO_NOT_READY = "The video is not ready! Try later...";
            
            TEXT_GAMECENTER_NOT_READY = "You are not logged on GameCenter! Please login to use all game's functionality";
            TEXT_SHOP_NOT_READY = "The shop is not ready! Try later...";

            TEXT_GAME_MODE = "GAME MODE";
            TEXT_PROMOTION = "SELECT THE PIECE YOU WANT TO PROMOTE YOUR PAWN INTO";
            
            TEXT_CHECK = "CHECK!";
            TEXT_CHECKMATE = "CHECKMATE";
            TEXT_DRAW = "DRAW";
            TEXT_STALEMATE = "STALEMATE";
            TEXT_WHITE_WINS = "WHITE WINS";
            TEXT_BLACK_WINS = "BLACK WINS";
            
            TEXT_THINKING = "THINKING";
		}
		
		/// <summary>
		/// Italian set, run for "italian", the second entry of s_aLanguages. Like every setter, it
		/// reassigns fields whose text matches English, such as TEXT_SOCIAL and TEXT_CREDITS, so
		/// nothing is left from an earlier language.
		/// </summary>
		private static void _setLang1(){
            TEXT_LANG = "LINGUA";
            TEXT_LOGIN = "ACCEDI";

            TEXT_SOCIAL = "SOCIAL";
            TEXT_ADS_FREE = "ADS FREE";
            TEXT_OPTIONS = "OPZIONI";
			TEXT_SURE_BUY = "VUOI DAVVERO COMPRARE QUESTO ARTICOLO?";
            TEXT_OOPS = "OOPS!!!";

            TEXT_GOOGLE = "GOOGLE";
            TEXT_FACEBOOK = "FACEBOOK";
            TEXT_ACHIEVEMENTS = "ACHIEVEMENTS";
            TEXT_LEADERBOARD = "CLASSIFICA";

            TEXT_PLAY = "GIOCA";

            TEXT_CREDITS = "CREDITS";
            TEXT_EXIT = "ESCI";
            TEXT_HINT = "AIUTO";
            TEXT_TITLE_EXIT_FROM_GAME = "ATTENZIONE";
            TEXT_MSG_EXIT_FROM_GAME = "SEI SICURO DI VOLER USCIRE DAL GIOCO?";
            
            TEXT_LOADING = "CARICAMENTO...";

            TEXT_DIFF_0 = "FACILE";
            TEXT_DIFF_1 = "MEDIO";
            TEXT_DIFF_2 = "DIFFICILE";
            TEXT_CONGRATULATIONS = "CONGRATULAZIONI!";
            

            TEXT_ERR_CALL_TITLE = "ERRORE DI CONNESSIONE";
            TEXT_ERR_CALL_MSG = "IMPOSSIBILE CONTATTARE IL SERVER PER EFFETTUARE L'OPERAZIONE DESIDERATA!";

            FACEBOOK_TEXT_MYHIGHSCORE = "Il mio punteggio";
            FACEBOOK_TEXT_THINKYOU = "Pensi di poter battere i miei ";
            FACEBOOK_TEXT_SCORE = " punti?";
            FACEBOOK_TEXT_COMEPLAY = "Prova questo fantastico gioco!";
            
            TEXT_VIDEO_NOT_READY = "Il video non è pronto! Rirova più tardi...";

            TEXT_GAMECENTER_NOT_READY = "Non sei connesso su GameCenter! Connettiti per usare tutte le funzionalità del gioco";
            TEXT_SHOP_NOT_READY = "Lo shop non è pronto! Riprova più tardi...";
            
            TEXT_GAME_MODE = "MODALITA' DI GIOCO";
            TEXT_PROMOTION = "SCEGLI IL PEZZO CHE VUOI SOSTITUIRE AL PEDONE";
            
            TEXT_CHECK = "SCACCO AL RE!";
            TEXT_CHECKMATE = "CHECKMATE";
            TEXT_DRAW = "PAREGGIO";
            TEXT_STALEMATE = "STALEMATE";
            TEXT_WHITE_WINS = "VINCONO I BIANCHI";
            TEXT_BLACK_WINS = "VINCONO I NERI";
            
            TEXT_THINKING = "STO PENSANDO";
		}
		
		/// <summary>
		/// French set, run for "french", the third entry of s_aLanguages. It assigns all 40 text
		/// fields, including TEXT_ACHIEVEMENTS and TEXT_LEADERBOARD, which are in mixed case here.
		/// </summary>
		private static void _setLang2(){
            TEXT_LANG = "LA LANGUE";
            TEXT_LOGIN = "CONNEXION";
			
            TEXT_SOCIAL = "SOCIAL";
            TEXT_ADS_FREE = "ADS FREE";
            TEXT_OPTIONS = "OPTIONS";
			TEXT_SURE_BUY = "VOULEZ-VOUS VRAIMENT ACHETER CET ARTICLE?";
            TEXT_OOPS = "OOPS!!!";
			
            TEXT_GOOGLE = "GOOGLE";
            TEXT_FACEBOOK = "FACEBOOK";
            TEXT_ACHIEVEMENTS = "Progrès";
            TEXT_LEADERBOARD = "Classement";

            TEXT_PLAY = "JOUES";

            TEXT_CREDITS = "CREDITS";
            TEXT_EXIT = "SORTIE";
            TEXT_HINT = "AIDE";
            TEXT_TITLE_EXIT_FROM_GAME = "ATTENTION";
            TEXT_MSG_EXIT_FROM_GAME = "VOULEZ-VOUS LAISSER LE JEU?";
            TEXT_LOADING = "VEUILLEZ PATIENTER...";

            TEXT_DIFF_0 = "FACILE";
            TEXT_DIFF_1 = "MOYENNE";
            TEXT_DIFF_2 = "DIFFICILE";
            TEXT_CONGRATULATIONS = "FÉLICITATIONS!";
            

            TEXT_ERR_CALL_TITLE = "ERREUR DE CONNEXION";
            TEXT_ERR_CALL_MSG = "IMPOSSIBLE DE SE CONNECTER AU SERVEUR POUR EXÉCUTER L'OPÉRATION REQUISE!";
            
            
            FACEBOOK_TEXT_MYHIGHSCORE = "Mon Meilleur Score";
            FACEBOOK_TEXT_THINKYOU = "Pensez-vous pouvoir battre mon ";
            FACEBOOK_TEXT_SCORE = " points?";
            FACEBOOK_TEXT_COMEPLAY = "Venez jouer à ce grand jeu!";
            
            TEXT_VIDEO_NOT_READY = "La video n'est pas prête! Veuillez essayer plus tard...";
            
            TEXT_GAMECENTER_NOT_READY = "You are not logged on GameCenter! Please login to use all game's functionality";
            TEXT_SHOP_NOT_READY = "Le shop n'est pas prête! Veuillez essayer plus tard...";
            
            TEXT_GAME_MODE = "MODE DE JEU";
            TEXT_PROMOTION = "SÉLECTIONNEZ LA PIÈCE QUE VOUS VOULEZ PROMOUVOIR VOTRE PAILLE EN";
            
            TEXT_CHECK = "CHÈQUE!";
            TEXT_CHECKMATE = "CHECKMATE";
            TEXT_DRAW = "ÉGALITÉ";
            TEXT_STALEMATE = "STALEMATE";
            TEXT_WHITE_WINS = "BLANC GAGNE";
            TEXT_BLACK_WINS = "NOIR GAGNE";
            
            TEXT_THINKING = "EN PENSANT";
		}
		
		/// <summary>
		/// Spanish set, run for "spanish", the fourth entry of s_aLanguages. It assigns all 40 text
		/// fields.
		/// </summary>
		private static void _setLang3(){
            TEXT_LANG = "IDIOMA";
            TEXT_LOGIN = "LOGIN";
			
            TEXT_SOCIAL = "SOCIAL";
            TEXT_ADS_FREE = "ADS FREE";
            TEXT_OPTIONS = "OPCIÓN";
			TEXT_SURE_BUY = "Está seguro de querer comprar este artículo?";
            TEXT_OOPS = "OOPS!!!";
			
            TEXT_GOOGLE = "GOOGLE";
            TEXT_FACEBOOK = "FACEBOOK";
            TEXT_ACHIEVEMENTS = "Logros";
            TEXT_LEADERBOARD = "Clasificación";

            TEXT_PLAY = "JUEGAS";
            
            TEXT_CREDITS = "CREDITS";
            TEXT_EXIT = "SALES";
            TEXT_HINT = "SUGERENCIA";
            TEXT_TITLE_EXIT_FROM_GAME = "ADVERTENCIA";
            TEXT_MSG_EXIT_FROM_GAME = "¿SEGURO QUE DEJA EL JUEGO?";
            TEXT_LOADING = "ESPERE POR FAVOR ...";

            TEXT_DIFF_0 = "FÁCIL";
            TEXT_DIFF_1 = "MEDIANO";
            TEXT_DIFF_2 = "DIFÍCIL";
            TEXT_CONGRATULATIONS = "CONGRATULACIONES!";
            
            TEXT_ERR_CALL_TITLE = "ERROR DE CONEXIÓN";
            TEXT_ERR_CALL_MSG = "¡ NO ES POSIBLE CONECTARSE AL SERVIDOR PARA EJECUTAR LA OPERACIÓN SOLICITADA !";
            
            FACEBOOK_TEXT_MYHIGHSCORE = "Mi puntaje más alto";
            FACEBOOK_TEXT_THINKYOU = "Piensa que puede vencer a mi ";
            FACEBOOK_TEXT_SCORE = " puntos?";
            FACEBOOK_TEXT_COMEPLAY = "Ven a jugar este gran juego!";
            
            TEXT_VIDEO_NOT_READY = "El video no está listo! Por favor intente mas tarde...";
            
            TEXT_GAMECENTER_NOT_READY = "You are not logged on GameCenter! Please login to use all game's functionality";
            TEXT_SHOP_NOT_READY = "La tienda no está lista! Por favor intente mas tarde...";
            
            TEXT_GAME_MODE = "MODO DE JUEGO";
            TEXT_PROMOTION = "SELECCIONE LA PIEZA QUE QUIERE PROMOVER SU CAPACIDAD";
            
            TEXT_CHECK = "CHEQUE!";
            TEXT_CHECKMATE = "CHECKMATE";
            TEXT_DRAW = "DIBUJAR";
            TEXT_STALEMATE = "STALEMATE";
            TEXT_WHITE_WINS = "VICTORIAS BLANCAS";
            TEXT_BLACK_WINS = "VICTORIAS NEGRA";
            
            TEXT_THINKING = "PENSANDO";
		}
		
		/// <summary>
		/// Portuguese set, run for "portuguese", the fifth entry of s_aLanguages. It assigns all 40
		/// text fields.
		/// </summary>
		private static void _setLang4(){
            TEXT_LANG = "LÍNGUA";
            TEXT_LOGIN = "LOGIN";
			
            TEXT_SOCIAL = "SOCIAL";
            TEXT_ADS_FREE = "ADS FREE";
            TEXT_OPTIONS = "OPÇÕES";
			TEXT_SURE_BUY = "Você realmente quer para comprar este item?";
            TEXT_OOPS = "OOPS!!!";
			
            TEXT_GOOGLE = "GOOGLE";
            TEXT_FACEBOOK = "FACEBOOK";
            TEXT_ACHIEVEMENTS = "Conquistas";
            TEXT_LEADERBOARD = "Classificacao";

            TEXT_PLAY = "JOGA";
            TEXT_CREDITS = "CREDITS";
            TEXT_EXIT = "SAIR";
            TEXT_HINT = "SUGESTÃO";
            TEXT_TITLE_EXIT_FROM_GAME = "CUIDADO";
            TEXT_MSG_EXIT_FROM_GAME = "VOCÊ QUER SAIR DO JOGO?";
            TEXT_LOADING = "AGUARDE POR FAVOR ...";

            TEXT_DIFF_0 = "FÁCIL";
            TEXT_DIFF_1 = "MÉDIO";
            TEXT_DIFF_2 = "DIFÍCIL ";
            TEXT_CONGRATULATIONS = "PARABÉNS!";
            
            TEXT_ERR_CALL_TITLE = "ERRO DE CONEXÃO";
            TEXT_ERR_CALL_MSG = "IMPOSSÍVEL SE CONECTAR AO SERVER PARA EXECUTAR A OPERAÇÃO NECESSÁRIA!";
            
            FACEBOOK_TEXT_MYHIGHSCORE = "A minha melhor pontuacao";
            FACEBOOK_TEXT_THINKYOU = "Acha que me consegue superar a minha ";
            FACEBOOK_TEXT_SCORE = " pontuacao?";
            FACEBOOK_TEXT_COMEPLAY = "Venha jogar este jogo fantastico!";
            
            TEXT_VIDEO_NOT_READY = "O vídeo não está pronto! Per favor tente mais tarde...";
            
            TEXT_GAMECENTER_NOT_READY = "You are not logged on GameCenter! Please login to use all game's functionality";
            TEXT_SHOP_NOT_READY = "A loja não está pronta! Per favor tente mais tarde...";
            
            TEXT_GAME_MODE = "MODO DE JOGO";
            TEXT_PROMOTION = "SELECIONE A PEDIDO QUE VOCÊ QUER PROMOVER A SUA PARTE EM";
            
            TEXT_CHECK = "CHEQUE!";
            TEXT_CHECKMATE = "CHECKMATE";
            TEXT_DRAW = "DESENHAR";
            TEXT_STALEMATE = "STALEMATE";
            TEXT_WHITE_WINS = "VITÓRIA BRANCA";
            TEXT_BLACK_WINS = "VITÓRIA NEGRA";
            
            TEXT_THINKING = "PENSANDO";
		}
		
		/// <summary>
		/// German set, run for "german", the sixth entry of s_aLanguages. It assigns all 40 text
		/// fields.
		/// </summary>
		private static void _setLang5(){
            TEXT_LANG = "SPRACHE";
            TEXT_LOGIN = "LOGIN";
			
            TEXT_SOCIAL = "SOZIALE";
            TEXT_ADS_FREE = "ADS FREE";
            TEXT_OPTIONS = "OPTIONEN";
			TEXT_SURE_BUY = "SIE wirklich wollen diesen Artikel kaufen?";
            TEXT_OOPS = "OOPS!!!";
			
            TEXT_GOOGLE = "GOOGLE";
            TEXT_FACEBOOK = "FACEBOOK";
            TEXT_ACHIEVEMENTS = "Leistung";
            TEXT_LEADERBOARD = "Rangliste";

            TEXT_PLAY = "SPIELEN";
            TEXT_CREDITS = "CREDITS";
            TEXT_EXIT = "VERLASSEN";
            TEXT_HINT = "TIPP";
            TEXT_TITLE_EXIT_FROM_GAME = "ACHTUNG";
            TEXT_MSG_EXIT_FROM_GAME = "WOLLEN SIE DAS SPIEL VERLASSEN?";
            TEXT_LOADING = "BITTE WARTEN...";

            TEXT_DIFF_0 = "LEICHT";
            TEXT_DIFF_1 = "MITTEL";
            TEXT_DIFF_2 = "HART";
            TEXT_CONGRATULATIONS = "GLÜCKWÜNSCHE!";
            
            TEXT_ERR_CALL_TITLE = "VERBINDUNGSFEHLER";
            TEXT_ERR_CALL_MSG = "KEINE VERBINDUNG ZUM SERVER HERSTELLEN, UM DIE GEWÜNSCHTE OPERATION AUSFÜHREN KANN!";
            
            FACEBOOK_TEXT_MYHIGHSCORE = "Mein High Score";
            FACEBOOK_TEXT_THINKYOU = "Kannst du meine Punkte schlagen? ";
            FACEBOOK_TEXT_SCORE = " Punkte?";
            FACEBOOK_TEXT_COMEPLAY = "Komm dieses tolles Spiel zu machen!";
            
            TEXT_VIDEO_NOT_READY = "Das Video ist nicht fertig! Bitte versuch es später...";
            
            TEXT_GAMECENTER_NOT_READY = "You are not logged on GameCenter! Please login to use all game's functionality";
            TEXT_SHOP_NOT_READY = "Der Laden ist nicht fertig! Bitte versuch es später...";
            
            TEXT_GAME_MODE = "SPIELMODUS";
            TEXT_PROMOTION = "WÄHLEN SIE DAS STÜCK, WÜNSCHEN SIE IHRE PAWN ZU FÖRDERN";
            
            TEXT_CHECK = "SCHECK!";
            TEXT_CHECKMATE = "CHECKMATE";
            TEXT_DRAW = "PATT";
            TEXT_STALEMATE = "STALEMATE";
            TEXT_WHITE_WINS = "WEISS GEWINNT";
            TEXT_BLACK_WINS = "SCHWARZ GEWINNT";
            
            TEXT_THINKING = "DENKEN";
		}
		
		/// <summary>
		/// Dutch set, run for "dutch", the last entry of s_aLanguages. It assigns all 40 text
		/// fields.
		/// </summary>
		private static void _setLang6(){
            TEXT_LANG = "TAAL";
            TEXT_LOGIN = "LOG IN";
			
            TEXT_SOCIAL = "SOCIAAL";
            TEXT_ADS_FREE = "ADS FREE";
            TEXT_OPTIONS = "OPTIES";
			TEXT_SURE_BUY = "WIL JE DIT ARTIKEL ECHT KOPEN?";
			TEXT_OOPS = "OOPS!!!";
			
            TEXT_GOOGLE = "GOOGLE";
            TEXT_FACEBOOK = "FACEBOOK";
            TEXT_ACHIEVEMENTS = "prestatie";
            TEXT_LEADERBOARD = "leaderboard";
            TEXT_PLAY = "SPELEN";
            TEXT_CREDITS = "CREDITS";
            TEXT_EXIT = "UITGANG";
            TEXT_HINT = "TIP";
            TEXT_TITLE_EXIT_FROM_GAME = "ATTENTIE";
            TEXT_MSG_EXIT_FROM_GAME = "WIL JE HET SPEL TE VERLATEN?";
            TEXT_LOADING = "EVEN GEDULD AUB...";

            TEXT_DIFF_0 = "EENVOUDIG";
            TEXT_DIFF_1 = "GEMIDDELD";
            TEXT_DIFF_2 = "HARDE";
            TEXT_CONGRATULATIONS = "GEFELICITEERD!";
            
            TEXT_ERR_CALL_TITLE = "VERBINDINGSFOUT";
            TEXT_ERR_CALL_MSG = "GEEN VERBINDING MET DE SERVER OM DE GEWENSTE HANDELING UIT TE VOEREN!";
            
            FACEBOOK_TEXT_MYHIGHSCORE = "My High Score";
            FACEBOOK_TEXT_THINKYOU = "Denk je dat je kan verslaan mijn ";
            FACEBOOK_TEXT_SCORE = " punten?";
            FACEBOOK_TEXT_COMEPLAY = "Kom spelen dit geweldige spel!";
            
            TEXT_VIDEO_NOT_READY = "De video is nog  niet klaar! Probeer het later alstublieft...";
            
            TEXT_GAMECENTER_NOT_READY = "You are not logged on GameCenter! Please login to use all game's functionality";
            TEXT_SHOP_NOT_READY = "De winkel is nog  niet klaar! Probeer het later alstublieft...";
            
            TEXT_GAME_MODE = "SPELMODUS";
            TEXT_PROMOTION = "KIES HET PICTUUR U WILT UW PAARD IN TE PROMOTEREN";
            
            TEXT_CHECK = "SCHAAK!";
            TEXT_CHECKMATE = "CHECKMATE";
            TEXT_DRAW = "TEKENEN";
            TEXT_STALEMATE = "STALEMATE";
            TEXT_WHITE_WINS = "WITTE WINS";
            TEXT_BLACK_WINS = "ZWARTE WINS";
            
            TEXT_THINKING = "HET DENKEN";
		}
		
	}
