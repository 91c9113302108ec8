/*
 * Startup checks run on the first scene. A first run resets the player level, shows the policy
 * board and records the app version. Later runs compare the installed version with a stored one
 * and may show an update prompt. Most later-run paths, including every prompt button, end in
 * NhanThuongTet. That method may ask the game-sparks manager for a one-off reward and add it to
 * the stored balance. A suppressed prompt reaches no reward at all.
 */
using System;
using System.Globalization;
using UnityEngine;
using Lean.Localization;

public class FirstRun : MonoBehaviour {

    public GameObject ProfileEditPopup;
    public GameObject PolicyBoard;
    public GameObject effectTet;
    private Config.Parameters _parameter = new Config.Parameters();

    private static Action pb;

    void Start() {
        Switcher.Set("nap_card", false);
        if (Switcher.Get("first_run")) {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("levelPlayer", 0);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
            PolicyBoard.SetActive(true);
            PlayerPrefs.SetString("nowVersion", Application.version);
            PlayerPrefs.Save();
        } else {
            try {
                Version installedVersion = new Version(Application.version);
                // If the key is missing, the empty string makes the Version constructor throw. The
                // catch below then sends the run straight to the reward check.
                Version storedVersion = new Version(PlayerPrefs.GetString("nowVersionAndroid"));
                Debug.Log(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("SoVanDaChoi") + "-" + PlayerPrefs.GetInt("soVanUpdate") + "-" + Switcher.Get("cancelUpdate"));
                string mess = PlayerPrefs.GetString("newFeatures");
                if (!string.IsNullOrEmpty(mess)) {
                    mess = "\n" + mess;
                }
                // This branch is taken only when the installed version is older than the stored
                // one, for example 1.2 against 1.3.
                if (installedVersion.CompareTo(storedVersion) == -1) {
                    // The prompt shows if the player never postponed, or once the games played
                    // pass the saved threshold. For example, choosing NO at 40 games sets 70, and
                    // the prompt returns at 71.
                    if (!Switcher.Get("cancelUpdate") || CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("SoVanDaChoi") > (PlayerPrefs.GetInt("soVanUpdate"))) {
                        NotiBoard.Instance.OpenNoti3(LeanLocalization.GetTranslationText("NEW_VERSION") + mess + "\n" + LeanLocalization.GetTranslationText("UPDATE_NOW"), LeanLocalization.GetTranslationText("OK"), LeanLocalization.GetTranslationText("NO"), LeanLocalization.GetTranslationText("LATER"),
                                () => {
                                    // The first button opens this app's store page, using its
                                    // identifier.
                                    Application.OpenURL("market://details?id=" + Application.identifier);
                                    NhanThuongTet();
                                },
                                () => {
                                    //mở khóa sau 30 ván chơi
                                    Switcher.Set("cancelUpdate", true);
                                    Switcher.Save();
                                    // The second button postpones the prompt and sets the
                                    // threshold 30 games past the current count.
                                    PlayerPrefs.SetInt("soVanUpdate", CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("SoVanDaChoi") + 30);
                                    PlayerPrefs.Save();
                                    Debug.LogError(CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("SoVanDaChoi") + "-" + PlayerPrefs.GetInt("soVanUpdate") + "-" + Switcher.Get("cancelUpdate"));
                                    NhanThuongTet();
                                },
                                    () => {
                                        NhanThuongTet();
                                    });
                    }
                } else {
                    NhanThuongTet();
                }
            } catch (Exception ex) {
                NhanThuongTet();
                Debug.Log("Error format version: " + ex.ToString());
            }
        }
        AdVideoManager.Instance.IsReady();
    }
    private void NhanThuongTet() {
        if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("language") == "Vietnamese") {
            DateTime firstDate = DateTime.Parse("03/30/2019 00:00:00 AM", CultureInfo.InvariantCulture);
            // The reward is offered only while the fixed cutoff is still later than the device's
            // local clock.
            if (DateTime.Compare(firstDate, DateTime.Now) == 1) {
                Singleton<GameSparksManager>.Instance.ThuongTet(() => {
                    NotiBoard.Instance.OpenNoti("Hãy truy cập game hằng ngày để nhận lì xì tết Kỷ Hợi 2019 nhé.\nHôm nay bạn nhận được lì xì: "+_parameter.ThuongTetSalary+" Xu", "Chúc mừng năm mới", ()=> {return;});
                    // The reward is added to the stored balance only inside the success callback,
                    // as a read-then-write of the current value.
                    CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetLong("playerXu", CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetLong("playerXu") + _parameter.ThuongTetSalary);
                    CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
                    Instantiate(effectTet);
                }, null);
            }
        }
    }
}
