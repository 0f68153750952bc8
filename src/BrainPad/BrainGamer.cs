/*
 * Drives a gamer board through the controller's I/O modules: four buttons, two analog rocker axes,
 * a vibration motor and a sound output. Every public method first calls InitializeInternal, which
 * creates the modules on first use, so the methods can be called in any order. Only a pulse
 * controller gets the rocker, motor and sound modules; on other controllers those stay null, so
 * their calls do nothing or return 0.0.
 */
namespace BrainPad { 
using BrainPad.Drivers;

//------------------------------------------------------------------------------------
//! @brief  BrainPad ゲーマー基板の入力状態や出力状態
//------------------------------------------------------------------------------------

public static class BrainGamer {
	private static bool initialized = false;
	private static IOModule buttonUp = null;
	private static IOModule buttonDown = null;
	private static IOModule buttonLeft = null;
	private static IOModule buttonRight = null;
	private static IOModule rockerX = null;
	private static IOModule rockerY = null;
	private static IOModule motor = null;
	private static IOModule sound = null;
	/// <summary>
	/// Scan time in seconds that every Controller.Button call here receives; it defaults to 0.25.
	/// </summary>
	private static double buttonScanTime = 0.25;

	//----------------------------------------------------------------------------------
	//!	@brief	ボタンのスキャン時間をセット
	//!	@arg	ボタンのスキャン時間を指定する。0.25秒がデフォルト値。
	//!			スキャン間隔が短いと、ボタン状態の取得に失敗することがある。
	//!			それを補うために指定する時間は基本0.25としてください。
	//----------------------------------------------------------------------------------

	public static void ButtonScanTime(double value) {

		// Setup runs first, so on a first call the buttons it creates with the old scan time are
		// disposed and rebuilt right below.
		InitializeInternal();

		buttonScanTime = value;

		// Only the four button modules are replaced; the rocker, motor and sound modules keep
		// their existing instances.
		if(buttonUp != null) { buttonUp.Dispose(); }
		if(buttonDown != null) { buttonDown.Dispose(); }
		if(buttonLeft != null) { buttonLeft.Dispose(); }
		if(buttonRight != null) { buttonRight.Dispose(); }

		buttonUp = Controller.Button(14, buttonScanTime);
		buttonDown = Controller.Button(15, buttonScanTime);
		buttonLeft = Controller.Button(13, buttonScanTime);
		// Mirrors the setup branch: the right button is a scanned button only on a pulse
		// controller and a plain digital input otherwise.
		buttonRight = Controller.IsPulse ? Controller.Button(16, buttonScanTime) : Controller.Digital(16);
	}

	//---------------------------------------------------------------------------
	//!	@brief	パルスコントローラーの準備
	//---------------------------------------------------------------------------

	private static void InitializeInternal() {

		if(initialized == true) {
			return;
		}

		// The flag is set before any module is created, so setup runs at most once.
		initialized = true;

		buttonUp = Controller.Button(14, buttonScanTime);
		buttonDown = Controller.Button(15, buttonScanTime);
		buttonLeft = Controller.Button(13, buttonScanTime);

		if(Controller.IsPulse) {
			buttonRight = Controller.Button(16, buttonScanTime);
			rockerX = Controller.Analog(4);
			rockerY = Controller.Analog(3);
			motor = Controller.Digital(8);
			sound = Controller.Sound(0, 0, 100);
		}
		else {
			buttonRight = Controller.Digital(16);
		}
	}

	//---------------------------------------------------------------------------
	//!	@brief	BrainGamerの操作
	//! 		音を鳴らす
	//---------------------------------------------------------------------------

	public static void Beep() {

		InitializeInternal();

		if(sound != null) {
			// Blocks the caller for 0.2 seconds while the 1000 tone plays.
			Controller.Out(sound, 1000);
			Controller.Wait(0.2);
			Controller.Out(sound, 0);
		}
	}

	public static void SoundOn(double frequency=1000) {

		InitializeInternal();

		if(sound != null) {
			Controller.Out(sound, frequency);
		}
	}

	public static void SoundOff() {

		InitializeInternal();

		if(sound != null) {
			Controller.Out(sound, 0);
		}
	}

	//---------------------------------------------------------------------------
	//! @brief	ボタンの状態を返す
	//---------------------------------------------------------------------------

	public static bool ButtonUp() {

		InitializeInternal();

		return (0.0 != Controller.In(buttonUp));
	}

	public static bool ButtonDown() {

		InitializeInternal();

		return (0.0 != Controller.In(buttonDown));
	}

	public static bool ButtonLeft() {

		InitializeInternal();

		return (0.0 != Controller.In(buttonLeft));
	}

	public static bool ButtonRight() {

		InitializeInternal();

		if(Controller.IsPulse) {
			return (0.0 != Controller.In(buttonRight));
		}

		// On a non-pulse controller the digital input reads 0 while the button is pressed, so the
		// test is inverted.
		return (0.0 == Controller.In(buttonRight));
	}

	public static double RockerX() {
		InitializeInternal();

		// Without a pulse controller there is no rocker module, and the axis reads as 0.0.
		if(rockerX == null) {
			return 0.0;
		}

		return Controller.In(rockerX);
	}

	public static double RockerY() {
		InitializeInternal();

		if(rockerY == null) {
			return 0.0;
		}

		return Controller.In(rockerY);
	}

	public static void VibrateOn() {
		InitializeInternal();

		if(motor != null) {
			// The motor output is written 0 to start vibration; VibrateOff writes 1 to stop it.
			Controller.Out(motor, 0);
		}
	}

	public static void VibrateOff() {
		InitializeInternal();

		if(motor != null) {
			Controller.Out(motor, 1);
		}
	}

} // BrainGamer

} // BrainPad
