using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using System.Text;

using System.Net.Sockets;


using tvout;



/// <summary>
/// Scoreboard controller. Awake copies the inspector references into static fields so the static
/// event handlers can reach them without an instance; any handler called before Awake meets null
/// statics.
/// </summary>
public class MainScript : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and used only to start and stop coroutines from static methods.
	/// </summary>
	static MonoBehaviour instance;

	// серый фон 16:9 и 15:9 для режима Game. Включаются/выключаются в зависимости от версии прошивки
	[SerializeField] GameObject OrigVersionTvOutWordGame;
	[SerializeField] GameObject OrigVersionArenaWordGame;

	// серый фон 16:9 и 15:9 для режим CompetitionTabel. Включаются/выключаются в зависимости от версии прошивки
	[SerializeField] GameObject OrigVersionTvOutWordTabl;
	[SerializeField] GameObject OrigVersionArenaWordTabl;

	// ссылка на текстовое поле, куда будет заноситься версия прошивки Арены с последующей транслитерацией. Имеет 2 ссылки. Для Game и Tabl фонов
	[Tooltip("Поле для версии прошивки Арены (Game)")]
	[SerializeField] UnityEngine.UI.Text OrigNumberVerArenaWordGame;
	[Tooltip("Поле для версии прошивки Арены (Tabel)")]
	[SerializeField] UnityEngine.UI.Text OrigNumberVerArenaWordTabl;

	// спрайты стометового окошка игрового чата. Соответствуют количеству строк
	public Sprite OrigChatNoDopSprite;
	public Sprite OrigChat_1_LineDopSprite;
	public Sprite OrigChat_2_LineDopSprite;
	public Sprite OrigChat_3_LineDopSprite;
	public Sprite OrigChat_4_LineDopSprite;


	// окно Чата	
	public GameObject OrigChatWindow;

	// окно Сервера
	public GameObject OrigServerTimer;

	// время текущей игры
	public GameObject OrigTimeGame;

	// фрейм для окна Статистики предыдщей игры
	public GameObject OrigFrameLastGameStat;
	public GameObject OrigCommandFrameLastGameStatRed;
	public GameObject OrigCommandFrameLastGameStatBlue;
	public GameObject OrigCommandFrameLastGameStatGreen;
	public GameObject OrigCommandFrameLastGameStatYellow;

	// заголовки таблицы команд - отображаются в окне статистики
	public GameObject OrigHeaderLinePlayerName;
	public GameObject OrigHeaderLinePlayerFrags;
	public GameObject OrigHeaderLinePlayerScore;
	public GameObject OrigHeaderLinePlayerShots;
	public GameObject OrigHeaderLinePlayerHits;
	public GameObject OrigHeaderLinePlayerAccuracy;
	public GameObject OrigHeaderLinePlayerHitsTaken;
	public GameObject OrigHeaderLinePlayerDeaths;
	public GameObject OrigHeaderLinePlayerEfficiency;
	public GameObject OrigHeaderLinePlayerCaptures;


	// стрим окно. Идущая строка в нижней части таблицы
	public GameObject OrigStreamWindow;

	// пауза игры
	public GameObject OrigPause;

	// место для отображения ников игроков
	public TextMesh TestTextMeshForPlayerName;

	// Название сценария. тестовое
	public TextMesh OrigTestForCommandName;

	// тип текущей игры
	public TextMesh OrigTypeGame;

	// Для Дебаг-текста
	public GameObject OrigDebugText;

	// камера для режима игры объектов (не для статистики)
	public Camera OrigCameraGame;

	// камера для режима статистики объектов (режим "таблица")
	public Camera OrigCameraStatistic;


	// серый фон - template для version Tvout
	public static GameObject VersionTvOutWordGame;
	public static GameObject VersionTvOutWordTabl;

	// серый фон - template для Арены
	public static GameObject VersionArenaWordGame;
	public static GameObject VersionArenaWordTabl;



	// ссылки на текстовое поле, куда будет заноситься версия прошивки Арены с последующей транслитерацией. Имеет 2 ссылки. Для Game и Tabl фонов
	public static Text NumberVerArenaWordGame;
	public static Text NumberVerArenaWordTabl;



	static GameObject DebugText;

	public static Camera CameraGame;
	public static Camera CameraStatistic;

	static GameObject StreamWindow;
	static GameObject ServerTimer;
	static GameObject TimeGame;

	// спрайты окошка игрового чата
	public static Sprite ChatNoDopSprite;
	public static Sprite Chat_1_LineDopSprite;
	public static Sprite Chat_2_LineDopSprite;
	public static Sprite Chat_3_LineDopSprite;
	public static Sprite Chat_4_LineDopSprite;

	// окно Чата	
	public static GameObject ChatWindow;




	// фрейм для окна Статистики предыдщей игры
	static GameObject FrameLastGameStat;
	static GameObject CommandFrameLastGameStatRed;
	static GameObject CommandFrameLastGameStatBlue;
	static GameObject CommandFrameLastGameStatGreen;
	static GameObject CommandFrameLastGameStatYellow;

	// заголовки таблицы команд - отображаются в окне статистики
	static GameObject HeaderLinePlayerName;
	static GameObject HeaderLinePlayerFrags;
	static GameObject HeaderLinePlayerScore;
	static GameObject HeaderLinePlayerCaptures;
	static GameObject HeaderLinePlayerShots;
	static GameObject HeaderLinePlayerHits;
	static GameObject HeaderLinePlayerAccuracy;
	static GameObject HeaderLinePlayerHitsTaken;
	static GameObject HeaderLinePlayerDeaths;
	static GameObject HeaderLinePlayerEfficiency;


	public static GameObject Pause;

	// Название сценария. тестовое
	public static TextMesh TestForCommandName;
	public static TextMesh TestForPlayerName;

	// тип игры Coop или PvP
	public static TextMesh TypeGame;



	// дефолтное значение языка
	public static TVOutEnumLanguageType LanguageType;

	// свитч для определения монитора будет переключаться или нет
	public static bool OnChangeLayersTable = true;

	/// <summary>
	/// Seconds between automatic layer switches. Zero from settings is stored as 3 and turns
	/// switching off through OnChangeLayersTable.
	/// </summary>
	public static int TimeChangeLayers;


	// количество лок-строк в игровом сервер-чате в зависимости от количества доп лок-строк
	public static int ChatLineCount = 19;

	/// <summary>
	/// Target position of the server timer block, kept so DoInfoBlockBeginMoving can resume a move
	/// that a connect event interrupted.
	/// </summary>
	static Vector3 fLastServerTimePos;
	/// <summary>
	/// The only running move coroutine for the server timer block. Every mover stops it before
	/// starting a new one, so two Lerps never fight over the same transform.
	/// </summary>
	static Coroutine hInfoBlockCorutine;
	/// <summary>
	/// Set when the timer block is sent to a new position, so DoInfoBlockBeginMoving resumes that
	/// move if a connect slide-in interrupted it; cleared when the block slides out.
	/// </summary>
	private static bool bChangePosTimer = false;

	public static int iTimerMin;
	public static int iTimerSec;

	/// <summary>
	/// Protobuf field defaults used as "not set" markers, chosen so a real value is not mistaken
	/// for a missing one.
	/// </summary>
	public const int DEFAULT_VALUE_PROTO_PARAM_INT = 11111;
	public const string DEFAULT_VALUE_PROTO_PARAM_STR = "none";


	// этот класс для лок-файла
	public static ManagerLanguage LanguageMain = new ManagerLanguage();


	public static event TOnMoving OnInfoBlockBeginMoving;
	public static event TOnMoving OnInfoBlockEndMoving;

	
	/// <summary>
	/// Eases obj toward the destination each frame, covering 3 * deltaTime of the remaining gap, so
	/// at 60 fps about 5% per frame and slowing as it nears. It snaps to the target once both x and
	/// y are within 0.1, since a Lerp like this never lands exactly. z is not checked. Then it
	/// calls AOnMoving if one was given. If obj is destroyed it ends without the callback. If the
	/// coroutine is stopped first, the callback never fires either.
	/// </summary>
	static System.Collections.IEnumerator InfoBlockMovingCorutine(GameObject obj, Vector3 ADestinationPosition, TOnMoving AOnMoving) 
	{
		while(true) 
		{
			if (obj != null)
			{
				obj.transform.position = Vector3.Lerp(obj.transform.position, ADestinationPosition,  3f * Time.deltaTime);
			}
			
			 // Wait one frame before the null and distance checks, so the move always takes at
			 // least one frame.
			 yield return null;
			
			if (obj == null)
			{
				yield break;
			}
				
			if (Mathf.Abs(obj.transform.position.x -  ADestinationPosition.x) < 0.1f && Mathf.Abs(obj.transform.position.y -  ADestinationPosition.y) < 0.1f)
			{
				obj.transform.position = ADestinationPosition;  // для точной фиксации окончания
				if(AOnMoving != null)
				{
					AOnMoving();
				}
				
				yield break;
			}
		}
	}


	// 	ОБРАБОТЧИК ОТЛАДОЧНОГО ТЕКСТА
	public static void DoDebugLog(string AText)
	{
		if (DebugText != null)
		{			
		}
	}







	// 	ОБРАБОТЧИК - изменение позиции блока инфо-таймера
	public static void ChangePositionBlockTimer(float PosX)
	{  
		fLastServerTimePos = new Vector3(PosX, 4.08f, ServerTimer.transform.position.z);
		bChangePosTimer = true;

		if (hInfoBlockCorutine != null)
		{
			instance.StopCoroutine(hInfoBlockCorutine);
		}
		hInfoBlockCorutine = instance.StartCoroutine(InfoBlockMovingCorutine(ServerTimer, fLastServerTimePos, null));
	}





	// 	ОБРАБОТЧИК - выезд всего инфо блока (СТАРТ)
	private static void DoInfoBlockBeginMoving()
	{
		if(bChangePosTimer == true)
		{
			bChangePosTimer = false;
			if (hInfoBlockCorutine != null)
			{
				instance.StopCoroutine(hInfoBlockCorutine);
			}
			hInfoBlockCorutine = instance.StartCoroutine(InfoBlockMovingCorutine(ServerTimer, fLastServerTimePos, null));
		}
		
	}





	// 	ОБРАБОТЧИК - убираем блок за экран (ФИНИШ)
	private static void DoInfoBlockEndMoving()
	{
		bChangePosTimer = false;
		
		StreamWindow.SetActive(false);

		iTimerMin = 0;
		iTimerSec = 0;

		TypeGame.text = String.Empty;
	}





	// 	ОБРАБОТЧИК - эвент состояния RS-232 соединения
	public static void DoSocketStateEvent(TSocketStateConnect ASocketStateConnect)
	{
		// выезд блока -------------------------------		
		if (ASocketStateConnect == TSocketStateConnect.Connected)
		{
			
			if (hInfoBlockCorutine != null)
			{
				instance.StopCoroutine(hInfoBlockCorutine);
			}
			hInfoBlockCorutine = instance.StartCoroutine(InfoBlockMovingCorutine(ServerTimer, new Vector3(ServerTimer.transform.position.x, 4.08f, ServerTimer.transform.position.z), OnInfoBlockBeginMoving));
	
		}
		else

		
		// уезд блока -------------------------------
		if (ASocketStateConnect == TSocketStateConnect.Disconnected)
		{
			// Reset now as well as in DoInfoBlockEndMoving, because a newer move can cancel the
			// slide-out before its callback runs.
			iTimerMin = 0;
			iTimerSec = 0;
			
			if (hInfoBlockCorutine != null)
			{
				instance.StopCoroutine(hInfoBlockCorutine);
			}
			hInfoBlockCorutine = instance.StartCoroutine(InfoBlockMovingCorutine(ServerTimer, new Vector3(0f, -3.77f, ServerTimer.transform.position.z), OnInfoBlockEndMoving));

			
			
			// когда сервер-соединение разрыва - удаляем на экране всех локальных игроков
			// и все локальные команды, всю дополнительную локальною информацию
			// это нужно для того, чтобы заново передать все команды и игроков после восстановления соединения
			
			// удаляем все дополнительну информацию
			ManagerDop.CleanAllDopDataAndObject();
			
			// удаляем все команды
			ManagerCommands.ClearAllCommandsParams_Disconnect();
					
			// удаляем всех игроков
			PlayersManager.DeleteAllPlayers();
			
			// очищаем все чаты
			ChatManager.ClearAllChatsLine();
		}		
	}




	// ОБРАБОТЧИК - смена спрайта при добавлении доп строк в чате
	public static void SizeChatSprite(int DopCount)
	{
		// если никаких доп строк нет - спрайт для обычного режима
		if (DopCount == 0)                            
		{
			ChatWindow.GetComponent<SpriteRenderer>().sprite = ChatNoDopSprite;
			ChatLineCount = 19;
		}
		
		
		// если есть_1_строк доп информации в строке чата - другой спрайт
		if (DopCount > 0 && DopCount < 3)                       
		{
			ChatWindow.GetComponent<SpriteRenderer>().sprite = Chat_1_LineDopSprite;
			ChatLineCount = 14;
		}
        

		
		// если есть_2_3_строк доп информации в строке чата - другой спрайт
		if (DopCount > 2 && DopCount < 5)                       
		{
			ChatWindow.GetComponent<SpriteRenderer>().sprite = Chat_2_LineDopSprite;
			ChatLineCount = 10;
		}
		
		
		
		// если есть 4_5_строк доп информации в строке чата - другой спрайт
		if (DopCount > 4 && DopCount < 7)                       
		{
			ChatWindow.GetComponent<SpriteRenderer>().sprite = Chat_3_LineDopSprite;
			ChatLineCount = 6;
		}
        
		
		
		// если есть 6+ строк доп информации в строке чата - другой спрайт
		if (DopCount > 6)                         
		{
			ChatWindow.GetComponent<SpriteRenderer>().sprite = Chat_4_LineDopSprite;
			ChatLineCount = 2;
		}
	}

	


		
	// ОБРАБОТЧИК - изменение игровой информации
	public static void DoUpdateGameInfoEvent(TVOutGameInfo tvout_GameInfo)
	{	
		// обновляем данные 
		PlayerPrefs.SetString("ScenariyNameLastGame", tvout_GameInfo.scenariy_name);
		
		// отображаем название и тип игры
		String ScenariyName = tvout_GameInfo.scenariy_name;
		
		// если длина названия сценария превышает размер локации в игре - уменьшим размер шрифта текста
		if (ScenariyName.Length > 17)
		{
			TypeGame.characterSize = 0.11f;
			TypeGame.text = ScenariyName;
		}
		else
		{
			TypeGame.characterSize = 0.15f;
			TypeGame.text = ScenariyName;
		}
		
		
		// в этой функции будет перебор только для тех команд, которые попадут в сценарий
		ManagerCommands.CleanAllCommandsData();
		ManagerCommands.CommandInScenary(tvout_GameInfo);
		
		ManagerDop.CreateListGamingCommands();
		
		ManagerDop.CleanAllDopDataAndObject();
	}




	// ОБРАБОТЧИК - изменение состояния игры
	public static void DoUpdateStateGameEvent(TVOutStateGame tvout_StateGame)
	{
		// состояние Game-Start
		if (tvout_StateGame.current_state_game == TVOutEnumStateGame.sgStart)
		{
			Pause.SetActive(false);
		}
		else
		
		// состояние Game-Finish
		if (tvout_StateGame.current_state_game == TVOutEnumStateGame.sgStop)      
		{
			DoUpdateLastGameStatisticEvent();
		}
		else
		
		// состояние Game-Pause
		if (tvout_StateGame.current_state_game == TVOutEnumStateGame.sgPause) 	 
		{
			Pause.SetActive(true);
		}
		else
		
		// когда состояние Start with Clear Chat - очищать весь чат при старте игры!!!!!!!!!!!!!
		if (tvout_StateGame.current_state_game == TVOutEnumStateGame.sgStartWithChatClear)
		{
			ChatManager.ClearAllChatsLine();
			Pause.SetActive(false);
		}
	}






	// ОБРАБОТЧИК - обнуление набора игроков и их параметров в conf
	public static void ResetPlayersStatistic(TVOutResetPlayerStatistic tvout_ResetPlayerStatistic)
	{	
		// обновление данных о командах на случай изменения статистики админом до начала игра
		ManagerCommands.ResetCommandStatisticBeforeStart();
		
		PlayersManager.PlayerStatisticReset();
	}






	//******************************************************************
	// ФИЗИЧЕСКИЙ РЕЖИМ (Статистика!!!) (либо 'TableStat', либо 'Tile') 
	//******************************************************************
	public static void DoUpdateStatisticViewEvent(TVOutStatisticView tvout_StatisticView)
	{
		if (tvout_StatisticView.statistic_view == TVOutEnumStatisticView.stTile)
		{
			CameraStatistic.enabled = false;
			CameraGame.enabled = true;
			ManagerDop.DOP_Camera.enabled = true;
		}
		else
		if (tvout_StatisticView.statistic_view == TVOutEnumStatisticView.stTable)
		{
			CameraGame.enabled = false;
			ManagerDop.DOP_Camera.enabled = false;
			CameraStatistic.enabled = true;
		}
	}



	// ОБРАБОТЧИК - изменение общих настроек текущей игры
	public static void DoUpdateSettingEvent(TVOutSettings tvout_Settings)
	{	
		// обновление языка
		LanguageType = tvout_Settings.current_language;
		
		// Saved so Awake restores this language on the next launch, with 1 as the default.
		PlayerPrefs.SetInt("Language", (int)LanguageType);  // сохраняем данные
		TranslateWord(LanguageType);
				
		// номера версия прошивки Арены
		NumberVerArenaWordGame.text = tvout_Settings.major_ver.ToString() + '.' + tvout_Settings.minor_ver.ToString() + '.' + tvout_Settings.release_ver.ToString();
		NumberVerArenaWordTabl.text = tvout_Settings.major_ver.ToString() + '.' + tvout_Settings.minor_ver.ToString() + '.' + tvout_Settings.release_ver.ToString();
		
		
		// показать(не показать) время игры на табло
		if (tvout_Settings.show_timer == true)
		{
			// Hiding sets alpha to 0 rather than disabling the object, so Update keeps writing the
			// text.
			TimeGame.GetComponent<TextMesh>().color = new Color32(255, 255, 255, 255);
		}
		else
		{
			TimeGame.GetComponent<TextMesh>().color = new Color32(255, 255, 255, 0);
		}
		
		
		
		// если смена мониторов меняется
		// While switching is off, any interval counts as a change, so 3 can turn it back on.
		if (TimeChangeLayers != tvout_Settings.time_auto_change_players || OnChangeLayersTable == false)
		{
			TimeChangeLayers = tvout_Settings.time_auto_change_players;
			
			if (TimeChangeLayers == 0)
			{
				TimeChangeLayers = 3;
				PlayerPrefs.SetInt("TimeChanegLayers", 3);

				OnChangeLayersTable = false;
			}
			else
			{
				PlayerPrefs.SetInt("TimeChanegLayers", TimeChangeLayers);
				OnChangeLayersTable = true;
			}

			
			// данные только для игрокиов
			PlayersManager.RestartCoroutineChangeLayersForPlayers();
			// данные только для DOP информации
			ManagerDop.RestartCorutines();
		}
	}

	
	
	
	
	// ОБРАБОТЧИК изменения эвента отображения статистики последней игры
	public static void DoUpdateShowLastStatisticEvent(TVOutShowLastStatistic tvout_ShowLastStatistic)
	{
		if (tvout_ShowLastStatistic.showing == true)
		{
			// Showing and hiding differ only in z, -2.6 against -4. x and y keep their current
			// values.
			ManagerFrameLastGameStat.ShowFrameLastGameStat(FrameLastGameStat, new Vector3(FrameLastGameStat.transform.position.x, FrameLastGameStat.transform.position.y, -2.6f));
		}
		else
		{
			ManagerFrameLastGameStat.ShowFrameLastGameStat(FrameLastGameStat, new Vector3(FrameLastGameStat.transform.position.x, FrameLastGameStat.transform.position.y, -4));
		}
	}





	// ОБРАБОТЧИК - перенос данных активной игры в стат последней игры 
	public static void DoUpdateLastGameStatisticEvent()
	{
		FrameLastGameStat.transform.Find("LastScenariyName").GetComponent<TextMesh>().text = PlayerPrefs.GetString("ScenariyNameLastGame", "No name"); 	//Название сценария
		
		foreach (CommandBlockStatistic ComBlSt in ManagerCommands.ListCommandBlockStatistics)
		{
			if (ComBlSt.CommandType == TVOutEnumCommandType.ctRed)
			{
				
				CommandFrameLastGameStatRed.transform.Find("CommandRedName").GetComponent<TextMesh>().text = ComBlSt.CommandName_str;                                         // Имя команды
				CommandFrameLastGameStatRed.transform.Find("CommandRedScore").GetComponent<TextMesh>().text = LanguageMain.ParamLang(LanguageType).ScoreName + " " + ComBlSt.CommandScore_int.ToString();     // Score		
			}
			
			if (ComBlSt.CommandType == TVOutEnumCommandType.ctBlue)
			{
				CommandFrameLastGameStatBlue.transform.Find("CommandBlueName").GetComponent<TextMesh>().text = ComBlSt.CommandName_str;                                         // Имя команды
				CommandFrameLastGameStatBlue.transform.Find("CommandBlueScore").GetComponent<TextMesh>().text = LanguageMain.ParamLang(LanguageType).ScoreName + " " + ComBlSt.CommandScore_int.ToString();     // Score		
			}
			
			if (ComBlSt.CommandType == TVOutEnumCommandType.ctYellow)
			{
				CommandFrameLastGameStatYellow.transform.Find("CommandYellowName").GetComponent<TextMesh>().text = ComBlSt.CommandName_str;                                         // Имя команды
				CommandFrameLastGameStatYellow.transform.Find("CommandYellowScore").GetComponent<TextMesh>().text = LanguageMain.ParamLang(LanguageType).ScoreName + " " + ComBlSt.CommandScore_int.ToString();     // Score		
			}
			
			if (ComBlSt.CommandType == TVOutEnumCommandType.ctGreen)
			{
				CommandFrameLastGameStatGreen.transform.Find("CommandGreenName").GetComponent<TextMesh>().text = ComBlSt.CommandName_str;                                         // Имя команды
				CommandFrameLastGameStatGreen.transform.Find("CommandGreenScore").GetComponent<TextMesh>().text = LanguageMain.ParamLang(LanguageType).ScoreName + " " + ComBlSt.CommandScore_int.ToString();     // Score		
			}
		}
		
		ManagerFrameLastGameStat.ShowCommandFrameLastGameStatistic(CommandFrameLastGameStatRed, CommandFrameLastGameStatBlue, CommandFrameLastGameStatGreen, CommandFrameLastGameStatYellow);
	}	
	
	
	
	
	
	// 	ОБРАБОТЧИК - изменение языка
	public static void TranslateWord(TVOutEnumLanguageType Lang)
	{ 
		HeaderLinePlayerName.GetComponent<TextMesh>().text = LanguageMain.ParamLang(Lang).PlayerNameHeader;
		HeaderLinePlayerFrags.GetComponent<TextMesh>().text = LanguageMain.ParamLang(Lang).PlayerFragsHeader;
		HeaderLinePlayerScore.GetComponent<TextMesh>().text = LanguageMain.ParamLang(Lang).PlayerScoreHeader;
		HeaderLinePlayerCaptures.GetComponent<TextMesh>().text = LanguageMain.ParamLang(Lang).PlayerCapturesHeader;
		HeaderLinePlayerShots.GetComponent<TextMesh>().text = LanguageMain.ParamLang(Lang).PlayerShotsHeader;
		HeaderLinePlayerHits.GetComponent<TextMesh>().text = LanguageMain.ParamLang(Lang).PlayerHitsHeader;
		HeaderLinePlayerAccuracy.GetComponent<TextMesh>().text = LanguageMain.ParamLang(Lang).PlayerAccuracyHeader;
		HeaderLinePlayerHitsTaken.GetComponent<TextMesh>().text = LanguageMain.ParamLang(Lang).PlayerHitsTakenHeader;
		HeaderLinePlayerDeaths.GetComponent<TextMesh>().text = LanguageMain.ParamLang(Lang).PlayerDeathsHeader;
		HeaderLinePlayerEfficiency.GetComponent<TextMesh>().text = LanguageMain.ParamLang(Lang).PlayerEfficiencyHeader;
		
		
		// запуск функции и перевод слов "Трансмиттер" и "Прошивка арены" (для двух слов Tabl & Vox фонов)
		VersionTvOutWordGame.GetComponent<Text>().text = LanguageMain.ParamLang(Lang).VersionTvOutName;
		VersionTvOutWordTabl.GetComponent<Text>().text = LanguageMain.ParamLang(Lang).VersionTvOutName;
		VersionArenaWordGame.GetComponent<Text>().text = LanguageMain.ParamLang(Lang).VersionArenaName;
		VersionArenaWordTabl.GetComponent<Text>().text = LanguageMain.ParamLang(Lang).VersionArenaName;
	}	
	
	
	
	
	
	// ----------------------------------------------------------------------------------------------------------------
	void Awake()
	{		
		// ссылка на сам скрипт для StartCoroutine()
		instance = this;
		
		DebugText = OrigDebugText;
		DebugText.SetActive(false);
		
		ServerTimer = OrigServerTimer;
		TimeGame    = OrigTimeGame;

		Pause       = OrigPause;
		
		
		ChatNoDopSprite       = OrigChatNoDopSprite;
		Chat_1_LineDopSprite  = OrigChat_1_LineDopSprite;
		Chat_2_LineDopSprite  = OrigChat_2_LineDopSprite;
		Chat_3_LineDopSprite  = OrigChat_3_LineDopSprite;
		Chat_4_LineDopSprite  = OrigChat_4_LineDopSprite;
		ChatWindow   		  = OrigChatWindow;

		StreamWindow          = OrigStreamWindow;
		
		FrameLastGameStat            = OrigFrameLastGameStat;
		CommandFrameLastGameStatRed     = OrigCommandFrameLastGameStatRed;
		CommandFrameLastGameStatBlue    = OrigCommandFrameLastGameStatBlue;
		CommandFrameLastGameStatGreen   = OrigCommandFrameLastGameStatGreen;
		CommandFrameLastGameStatYellow  = OrigCommandFrameLastGameStatYellow;
		
		VersionTvOutWordGame   	         = OrigVersionTvOutWordGame;
		VersionTvOutWordTabl   	         = OrigVersionTvOutWordTabl;
		
		VersionArenaWordGame             = OrigVersionArenaWordGame;
		VersionArenaWordTabl             = OrigVersionArenaWordTabl;
				
		NumberVerArenaWordGame           = OrigNumberVerArenaWordGame;
		NumberVerArenaWordTabl           = OrigNumberVerArenaWordTabl;
		
		TestForCommandName = OrigTestForCommandName;
		TestForPlayerName  = TestTextMeshForPlayerName;
		TypeGame           = OrigTypeGame;
		
		CameraGame        = OrigCameraGame;
		// Adds layers 20 and 21 to the game camera so objects placed on them are drawn.
		CameraGame.cullingMask |= 1<<20;    // для дополнительных номеров на игроках (1048576)
		CameraGame.cullingMask |= 1<<21;    // сова для стана (2097152)
	
		CameraStatistic        = OrigCameraStatistic;

 
 		HeaderLinePlayerName         = OrigHeaderLinePlayerName;
 		HeaderLinePlayerFrags        = OrigHeaderLinePlayerFrags;
 		HeaderLinePlayerScore        = OrigHeaderLinePlayerScore;
 		HeaderLinePlayerCaptures     = OrigHeaderLinePlayerCaptures;
 		HeaderLinePlayerShots        = OrigHeaderLinePlayerShots;
 		HeaderLinePlayerHits         = OrigHeaderLinePlayerHits;
 		HeaderLinePlayerAccuracy     = OrigHeaderLinePlayerAccuracy;
 		HeaderLinePlayerHitsTaken    = OrigHeaderLinePlayerHitsTaken;
 		HeaderLinePlayerDeaths       = OrigHeaderLinePlayerDeaths;
 		HeaderLinePlayerEfficiency   = OrigHeaderLinePlayerEfficiency;
		
		// по дефолту
		iTimerMin = 0;
		iTimerSec = 0;
		
		
		// обнуление на случай выключения арены без перемещения блока
		TimeChangeLayers = PlayerPrefs.GetInt("TimeChanegLayers", 5);
		
		
		// Subscribes to static events. They are never unsubscribed, so a second instance or a
		// reload would add the handlers again.
		OnInfoBlockBeginMoving += DoInfoBlockBeginMoving;
		OnInfoBlockEndMoving += DoInfoBlockEndMoving;

		LanguageMain.InitLanguage();
		LanguageType = (TVOutEnumLanguageType)PlayerPrefs.GetInt("Language", 1);
	}






	//----------------------------------------------------------------------------------------------------------------
    void Start()
	{
		// функция для перевода слов
		TranslateWord(LanguageType);

		// сброс ухода монитора в спящий режим
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}  




	// сброс ухода монитора в спящий режим
	void OnDestroy()
	{
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}






	// 	ОБРАБОТЧИК -  время работы игры
	void Update()
	{		
		// Redrawn every frame from the static fields, for example 3 and 7 give "03:07". Other code
		// only has to set iTimerMin and iTimerSec.
		TimeGame.GetComponent<TextMesh>().text = iTimerMin.ToString("00") + ':' + iTimerSec.ToString("00");	
	}
}
