/*
 * Drives a popup that restores the last bet slider position and player count from ObscuredPrefs
 * when it opens, and saves each change back. LoadPlayScene starts play only when the saved coins
 * cover the saved bet; otherwise it shows a notice whose OK opens PopupThemXu.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class PopupTaoBan : MonoBehaviour
{
    public Text PopupTitle, MucCuocTitle, MucCuocText, SoNguoiTitle;
    public Slider SliderMucCuoc;
    public Dropdown SoNguoiDropDown;

    public GameObject PopupThemXu;
    private void OnEnable()
    {
        //Init last play
        SoNguoiDropDown.value = 8 - ObscuredPrefs.GetInt("soNguoiChoi", 8);
		// The line above maps the saved count to a dropdown index as 8 minus the count, so the
		// default 8 gives index 0 and a saved 6 gives index 2.
		SliderMucCuoc.value = ObscuredPrefs.GetFloat("mucCuocValue", 1f);
        //Init money values
        ObscuredLong[] betValue = LevelManager.GetMoneyBet((ObscuredLong)ObscuredPrefs.GetLong("playerXu"));
        MucCuocText.text = betValue[(int)SliderMucCuoc.value].ToString("N0", Const.CultureXu);
        
        UpdateSoNguoi(SoNguoiDropDown.value);
        UpdateMucCuoc(SliderMucCuoc);
    }

    public void UpdateMucCuoc(Slider slider)
    {
        ObscuredLong[] betValue = LevelManager.GetMoneyBet((ObscuredLong)ObscuredPrefs.GetLong("playerXu"));
		// Truncates the slider value to an int and uses it as an index into the bet list for the
		// player's current coins.
		int sliderValue = (int) slider.value;
        MucCuocText.text = betValue[sliderValue].ToString("N0", Const.CultureXu);
        
        ObscuredPrefs.SetLong("moneyBet", betValue[sliderValue]);
        ObscuredPrefs.SetFloat("mucCuocValue", slider.value);
        ObscuredPrefs.Save();
    }

    public void UpdateSoNguoi(int index)
    {
        // Inverse of the OnEnable mapping: index 2 stores 6.
        ObscuredPrefs.SetInt("soNguoiChoi", 8 - index);
        ObscuredPrefs.Save();
    }

    public void LoadPlayScene()
    {
        // Compares the saved coins with the bet last saved by UpdateMucCuoc; an exactly equal
        // amount is allowed.
        long difference = ObscuredPrefs.GetLong("playerXu") - ObscuredPrefs.GetLong("moneyBet");
        if (difference >= 0)
        {
            GameObject.Find("MenuStart").SetActive(false);
            gameObject.SetActive(false);

            PlayerPrefs.SetString("capDoVanBai", LevelManager.MoneyToLevelName((ObscuredLong) ObscuredPrefs.GetLong("playerXu")));
            ObscuredPrefs.SetInt("NguoiChoiDauTien", -1);
            ObscuredPrefs.Save();
            Singleton<ScreenFaderSingleton>.Instance.FadeAndLoadNextLevel();
        }
        else
        {
            NotiBoard.Instance.OpenNoti(Lean.Localization.LeanLocalization.GetTranslationText("DONT_ENOUGH_CHIP"), () =>
            {
                PopupThemXu.SetActive(true);
            });
        }
    }
}
