/*
 * Runs the on-screen table for one card-game round. It deals pooled card objects from a central
 * deck to each seat, lays out and plays three-card hands, moves chips between seats and the pot,
 * and shows ranks, results and end-of-round videos. Awake builds the card pool and the seat
 * lookups before the first round is reset, and BatDauVanBai resets a round. Card ids passed in by
 * callers index the pooled card list. Seat 0 is the local player: only its cards are shown face up
 * and clickable. The _isKetThuc flag decides whether money texts fade out or stay after the round
 * ends.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Lieng;
using Lean.Localization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Must sit on the same GameObject as RealPlay. Awake fetches RealPlay with GetComponent and reads
/// the seat count and bet unit from its GetThongSoVanBai.
/// </summary>
public class GameObjectManager : MonoBehaviour
{
	/// <summary>
	/// The deck in the middle of the table. At round start it becomes the parent of every pooled
	/// card, it is the target of many tweens, and RefreshSoBaiConLai hides it once the card counter
	/// reaches zero.
	/// </summary>
	public GameObject _boBaiMiddle;
	/// <summary>
	/// A single card-back object that is reused. It is tweened toward opponent seats while cards
	/// are dealt or drawn, so opponents never see real card faces moving.
	/// </summary>
	public GameObject _tempMatBai;
	/// <summary>
	/// A hidden marker. It is reparented under a seat and offset from that seat's back card so its
	/// world position can serve as the target of a card tween.
	/// </summary>
	public GameObject _matBaiVoHinh;
	public GameObject _buttonChoiLai;
	public GameObject _buttonTo;
	public GameObject _popupThemXU;
	public GameObject _backOpacity;
	public GameObject _xuSlider;
	/// <summary>
	/// One seat layout per table size. The layout at index SoNguoiChoi - 1 is used, so a
	/// four-player table uses PlayersContent[3].
	/// </summary>
	public GameObject[] PlayersContent;
	public GameObject[] PlayerObjs;
	public Text _numberCardLeft;
	public Text _choiTiepText;
	public Text _totalBetText;
	public Text _sliderXuCuocText;
	public VideoPromoteManager VideoPromoteManager;
	public AudioSource _voiceSources;
	/// <summary>
	/// Avatar sprites indexed by ThongTinNguoiChoi.IdAvt in SetupPlayerAvatar. The field is static,
	/// so every instance shares it.
	/// </summary>
	private static Sprite[] _avatarsSprites;
	/// <summary>
	/// This array and the ones below are filled in TimObject and indexed by seat, from 0 to
	/// SoNguoiChoi - 1.
	/// </summary>
	private GameObject[] _backCards;
	private GameObject[] _borderAvatars;
	private GameObject[] _chats;
	private GameObject[] _avatars;
	private GameObject[] _players;
	private Sprite[] _chipSprites;
	private Image[] _emotionImages;
	private Text[] _nameTexts;
	private Text[] _xuTexts;
	private GameObject _mainCanvas;
	private GameObject _laBaiAn;
	private UnityEngine.Events.UnityAction _anBai;
	private GameObject preFlareLose;
	private GameObject preTextDec;
	private GameObject preFlareWin;
	private GameObject preTextInc;
	private GameObject preFlyingCoin;
	private List<GameObject> _baiDaChon = new List<GameObject>();
	/// <summary>
	/// Every pooled card object, in the order Resources.LoadAll returned the card sprites. A card
	/// id received from callers is an index into this list.
	/// </summary>
	private List<GameObject> _boBaiObj = new List<GameObject>();
	/// <summary>
	/// Hand-hint objects created by HienBanTay. XoaHetBanTay destroys them.
	/// </summary>
	private List<GameObject> _danhSachBanTay = new List<GameObject>();
	/// <summary>
	/// Rank texts, result texts and flares placed on avatars. XoaAllTextVaParticle destroys them.
	/// </summary>
	private List<GameObject> _listTextParticle = new List<GameObject>();
	/// <summary>
	/// Money-change texts. Before the round ends they also self-destruct on a timer.
	/// </summary>
	private List<GameObject> _listTextMoney = new List<GameObject>();
	/// <summary>
	/// Cards each seat has played, keyed by seat. LatUpBoBai turns these face down and
	/// BoiDenBaiDaDanh dims them.
	/// </summary>
	private Dictionary<int, List<GameObject>> _dsBaiDaDanh = new Dictionary<int, List<GameObject>>();
	private Dictionary<int, List<GameObject>> _dsBaiDaAn = new Dictionary<int, List<GameObject>>();
	/// <summary>
	/// On-screen deck counter. It drops by one per card dealt to any seat, and UpBai adds 3 back.
	/// </summary>
	private int _soBaiConLai = 52;
	/// <summary>
	/// Running pot total, grown by the losses summed in ThayDoiXu.
	/// </summary>
	private ObscuredLong _totalBet = 0L;
	/// <summary>
	/// Size of the first pooled card, used as the unit for every card layout offset.
	/// </summary>
	private Vector2 size;
	private Sprite cardSprite;
	private RealPlay _context;
	private MatchState _matchState;
	/// <summary>
	/// Set by KetThuc and cleared by KhoiTaoBien. While it is set, money texts are kept instead of
	/// destroyed on a timer, and ThayDoiXu plays an end sound.
	/// </summary>
	private bool _isKetThuc;
	private bool _activeButtonTua;
	private Dictionary<int, int> bxh;
	/// <summary>
	/// Chips flown to the pot. FlyingAllCoinsToPlayer later sends every live one to the winner.
	/// </summary>
	private List<FlyingCoin> flyingCoinScripts = new List<FlyingCoin>();
	/// <summary>
	/// Set when an end-of-round video has shown. It makes seat 0's winnings display as half plus
	/// "x2" when the video was rewarded.
	/// </summary>
	private bool showedVideoPromote;
	/// <summary>
	/// The order is required. TimObject needs _context, size and cardSprite need at least one
	/// pooled card from LoadBoBai, and BatDauVanBai iterates the seats that TimObject finds.
	/// </summary>
	private void Awake()
	{
		_mainCanvas = GameObject.Find("Canvas");
		_context = GetComponent<RealPlay>();
		_avatarsSprites = AvatarSetting.GetSprites;
		SetText();
		LoadBoBai();
		TimObject();
		size = _boBaiObj[0].GetComponent<RectTransform>().sizeDelta;
		cardSprite = _boBaiObj[0].GetComponent<Image>().sprite;
		BatDauVanBai();
		SetupObjBegin();
		Singleton<Manager.Audio>.Instance.PlaySoundJoin();
	}

	private void SetText()
	{
		_choiTiepText.text = LeanLocalization.GetTranslationText("REPLAY");
	}

	/// <summary>
	/// Gathers every card back onto the deck, then resets the per-seat lists, turn borders and bet
	/// slider for a new round.
	/// </summary>
	public void BatDauVanBai()
	{
		ChuyenHetBaiVaoGiua();
		KhoiTaoBien();
	}

	/// <summary>
	/// Instantiates one card object per sprite in Resources/Cards. SetAsFirstSibling keeps each new
	/// card behind the canvas content that is already there.
	/// </summary>
	private void LoadBoBai()
	{
		var cardPrefab = Resources.Load<GameObject>("LaBai");
		foreach (var sprite in Resources.LoadAll<Sprite>("Cards"))
		{
			var card = Instantiate(cardPrefab, _mainCanvas.transform);
			card.transform.localScale = Vector3.one * Const.ScaleSizeLaBai;
			card.transform.localPosition = _boBaiMiddle.transform.localPosition;
			card.transform.GetComponent<Image>().sprite = sprite;
			card.transform.SetAsFirstSibling();
			_boBaiObj.Add(card);
		}
	}

	/// <summary>
	/// Gives each seat fresh played and taken card lists and hides its turn border. The slider is
	/// zeroed before ResetMucCuoc recomputes its range and label.
	/// </summary>
	private void KhoiTaoBien()
	{
		var seat = 0;
		foreach (var _ in _players)
		{
			_borderAvatars[seat].SetActive(false);
			_dsBaiDaDanh[seat] = new List<GameObject>();
			_dsBaiDaAn[seat] = new List<GameObject>();
			_baiDaChon = new List<GameObject>();
			seat++;
		}
		_isKetThuc = false;
		// The slider is set to zero before its maximum is recomputed, so the value is never left
		// above the new range.
		_xuSlider.GetComponent<Slider>().value = 0f;
		ResetMucCuoc();
		SliderXuCuocChange(0f);
	}

	/// <summary>
	/// SetParent with worldPositionStays false, followed by a zero localPosition, stacks every card
	/// exactly on the deck whatever seat it was under.
	/// </summary>
	private void ChuyenHetBaiVaoGiua()
	{
		foreach (var item in _boBaiObj)
		{
			item.transform.SetParent(_boBaiMiddle.transform, false);
			item.transform.localPosition = Vector3.zero;
			item.transform.SetAsFirstSibling();
		}
	}

	/// <summary>
	/// Picks the layout for the seat count and looks up each seat by child name Player1..PlayerN.
	/// Each seat needs the children BackCard, Avatar (with Body, Emotion and Border), TenText,
	/// ChipText and Chat.
	/// </summary>
	private void TimObject()
	{
		var seat = 0;
		var layout = PlayersContent[(int) _context.GetThongSoVanBai.SoNguoiChoi - 1];
		_players = new GameObject[(int) _context.GetThongSoVanBai.SoNguoiChoi];
		for (seat = 0; seat < (int) _context.GetThongSoVanBai.SoNguoiChoi; seat++)
			_players[seat] = layout.transform.Find("Player" + (seat + 1)).gameObject;
		_backCards = new GameObject[_players.Length];
		_avatars = new GameObject[_players.Length];
		_chipSprites = new Sprite[_players.Length];
		_emotionImages = new Image[_players.Length];
		_nameTexts = new Text[_players.Length];
		_xuTexts = new Text[_players.Length];
		_chats = new GameObject[_players.Length];
		_borderAvatars = new GameObject[_players.Length];
		seat = 0;
		foreach (var player in _players)
		{
			_backCards[seat] = player.transform.Find("BackCard").gameObject;
			_backCards[seat].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			var avatar = player.transform.Find("Avatar").gameObject;
			// Each seat gets a random chip sprite as its avatar background, and that same sprite
			// is recorded in _chipSprites.
			avatar.GetComponent<Image>().sprite = RandomAvatarBackground;
			_chipSprites[seat] = avatar.GetComponent<Image>().sprite;
			_avatars[seat] = avatar.transform.Find("Body").gameObject;
			_nameTexts[seat] = player.transform.Find("TenText").GetComponent<Text>();
			_xuTexts[seat] = player.transform.Find("ChipText").GetComponent<Text>();
			_emotionImages[seat] = avatar.transform.Find("Emotion").GetComponent<Image>();
			_chats[seat] = player.transform.Find("Chat").gameObject;
			_chats[seat].SetActive(false);
			_borderAvatars[seat] = avatar.transform.Find("Border").gameObject;
			seat++;
		}
		preFlareLose = Resources.Load<GameObject>("Particles/FlareLose");
		preTextDec = Resources.Load<GameObject>("Texts/MoneyDecrease");
		preFlareWin = Resources.Load<GameObject>("Particles/FlareWin");
		preTextInc = Resources.Load<GameObject>("Texts/MoneyIncrease");
		preFlyingCoin = Resources.Load<GameObject>("Prefab/FlyingCoin");
		// Every layout is hidden, then only the chosen one is shown again.
		for (var j = 0; j < PlayersContent.Length; j++)
		{
			PlayersContent[j].SetActive(false);
		}
		layout.SetActive(true);
	}

	/// <summary>
	/// Records the phase. SetBorderDenLuot only shows the betting overlay for seat 0 while the
	/// phase is Cuoc.
	/// </summary>
	public void SetMatchState(MatchState matchState)
	{
		_matchState = matchState;
		switch (matchState)
		{
		case MatchState.ChiaBai:
			_buttonChoiLai.SetActive(false);
			break;
		case MatchState.Cuoc:
			Debug.Log("[BatDauVanBai]");
			break;
		case MatchState.CuocXong:
			_backOpacity.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// For seat 0, a single coroutine animates the deal to every seat, but only seat 0's cards move
	/// face up. For other seats the real cards are placed instantly at the seat's back card and
	/// sent behind the seat's other children.
	/// </summary>
	public void ChiaBai(int indexP, List<int> danhSachBai, System.Action<int> chonLaBai = null)
	{
		if (indexP == 0)
		{
			StartCoroutine(HienThiChiaBai(danhSachBai));
			_backCards[indexP].SetActive(false);
			return;
		}
		for (var i = 0; i < danhSachBai.Count; i++)
		{
			var laBai = danhSachBai[i];
			_boBaiObj[laBai].transform.SetParent(_players[indexP].transform);
			_boBaiObj[laBai].transform.SetAsFirstSibling();
			_matBaiVoHinh.transform.SetParent(_players[indexP].transform);
			_matBaiVoHinh.transform.localPosition = _backCards[indexP].transform.localPosition;
			_boBaiObj[laBai].transform.position = _matBaiVoHinh.transform.position;
		}
	}

	/// <summary>
	/// Entry i of t fills seat i, so t must not have more entries than there are seats.
	/// </summary>
	public void SetupPlayerAvatar(List<ThongTinNguoiChoi> t)
	{
		for (var i = 0; i < t.Count; i++)
		{
			_avatars[i].GetComponent<Image>().sprite = _avatarsSprites[t[i].IdAvt];
			_nameTexts[i].text = t[i].Ten;
			_xuTexts[i].text = Util.MoneyToString(t[i].SoXu);
		}
	}

	/// <summary>
	/// The slider counts bet units of SoTienCuoc above CurrentCuoc, capped by the balance and by
	/// Max_AllIn units. For example, with balance 1050, unit 100 and CurrentCuoc 200 (assuming the
	/// Max_AllIn cap is higher): 850/100 = 8.5 truncates to 8, 800 is less than 850 so the maximum
	/// becomes 9, and it is then clamped to the range 0..Max_AllIn.
	/// </summary>
	private void ResetMucCuoc()
	{
		var slider = _xuSlider.GetComponent<Slider>();
		var cap = Mathf.Min(ObscuredPrefs.GetLong("playerXu"), _context.GetThongSoVanBai.SoTienCuoc * (int) Const.Max_AllIn);
		slider.maxValue = (int) ((cap - (float) EnviromentReal.CurrentCuoc) / _context.GetThongSoVanBai.SoTienCuoc);
		// The extra step lets the top of the slider reach a remainder that is not a whole unit.
		if (slider.maxValue != 0f && slider.maxValue * _context.GetThongSoVanBai.SoTienCuoc < cap - (float) EnviromentReal.CurrentCuoc)
			slider.maxValue += 1f;
		slider.maxValue = System.Math.Max(slider.maxValue, 0f);
		slider.maxValue = System.Math.Min(slider.maxValue, (int) Const.Max_AllIn);
		SliderXuCuocChange(0f);
	}

	/// <summary>
	/// The type value is cast straight to ActionHit, and the amount is slider units times
	/// SoTienCuoc. Type 1 with the slider at its maximum is sent as TAT_TAY instead.
	/// </summary>
	public void ActionNguoiChoi(int type)
	{
		var slider = _xuSlider.GetComponent<Slider>();
		var units = (int) slider.value;
		var playerXu = ObscuredPrefs.GetLong("playerXu");
		if (type == 1 && units == (int) slider.maxValue)
			_context.NguoiChoiHanhDong(ActionHit.TAT_TAY, units * (long) _context.GetThongSoVanBai.SoTienCuoc);
		else
			_context.NguoiChoiHanhDong((ActionHit) type, units * (long) _context.GetThongSoVanBai.SoTienCuoc);
	}

	/// <summary>
	/// Clamps value into the slider range. The shown amount is value * SoTienCuoc + CurrentCuoc -
	/// SoTienCuoc(), capped at the balance. At value 0 the amount equals CurrentCuoc -
	/// SoTienCuoc(), which selects CALL unless the slider maximum is also 0 or the amount equals
	/// the balance, both of which select ALL_IN.
	/// </summary>
	public void SliderXuCuocChange(float value)
	{
		var slider = _xuSlider.GetComponent<Slider>();
		value = Mathf.Min(value, slider.maxValue);
		value = Mathf.Max(value, 0f);
		slider.value = value;
		float amount = (long) (value * _context.GetThongSoVanBai.SoTienCuoc) + (float) EnviromentReal.CurrentCuoc -
		          (long) EnviromentReal.SoTienCuoc();
		var playerXu = ObscuredPrefs.GetLong("playerXu");
		amount = (long) Mathf.Min(amount, playerXu);
		_sliderXuCuocText.text = amount.ToString();
		// The ALL_IN branch is checked first, and its label replaces the amount with SoTienCuoc *
		// (Max_AllIn + 1) - SoTienCuoc().
		if (amount == playerXu || (int) value == (int) slider.maxValue)
		{
			_buttonTo.GetComponentInChildren<Text>().text = LeanLocalization.GetTranslationText("ALL_IN").ToUpper();
			_sliderXuCuocText.text = (_context.GetThongSoVanBai.SoTienCuoc * ((int) Const.Max_AllIn + 1) -
			                          (long) EnviromentReal.SoTienCuoc()).ToString();
		}
		else if (amount == (float) EnviromentReal.CurrentCuoc - (long) EnviromentReal.SoTienCuoc())
		{
			_buttonTo.GetComponentInChildren<Text>().text = LeanLocalization.GetTranslationText("CALL").ToUpper();
		}
		else
		{
			_buttonTo.GetComponentInChildren<Text>().text = LeanLocalization.GetTranslationText("RAISE").ToUpper();
		}
	}

	/// <summary>
	/// Deals card by card, and one seat after another within each card, with a ThoiGianChiaBai
	/// pause per step. The counter drops once per seat per card, so three cards at four seats
	/// subtract 12. danhSachBai holds only seat 0's cards.
	/// </summary>
	private IEnumerator HienThiChiaBai(List<int> danhSachBai)
	{
		for (var j = 0; j < danhSachBai.Count; j++)
		for (var indexP = 0; indexP < _players.Length; indexP++)
		{
			var translate = Vector3.zero;
			var laBai = danhSachBai[j];
			if (indexP == 0)
			{
				// Seat 0's row runs rightward from its back card. Slot j is at x = 20 + j * size.x
				// * HienThiBai_X, the same formula DiChuyenLaBai uses.
				translate = new Vector3(20f + j * size.x * Const.HienThiBai_X, 0f, 0f);
				_boBaiObj[laBai].transform.SetParent(_players[indexP].transform);
				_boBaiObj[laBai].transform.localScale = Vector2.one * Const.ScaleSizeLaBai;
				_boBaiObj[laBai].transform.SetAsLastSibling();
				_matBaiVoHinh.transform.SetParent(_players[indexP].transform);
				_matBaiVoHinh.transform.localPosition = _backCards[indexP].transform.localPosition + translate;
				iTween.MoveTo(_boBaiObj[laBai], _matBaiVoHinh.transform.position, Const.ThoiGianPhatBai);
				_soBaiConLai -= 1;
				RefreshSoBaiConLai();
			}
			else
			{
				_tempMatBai.transform.localPosition = _boBaiMiddle.transform.localPosition;
				_tempMatBai.GetComponent<Image>().enabled = true;
				_tempMatBai.transform.SetAsLastSibling();
				iTween.MoveTo(_tempMatBai, _backCards[indexP].transform.position, Const.ThoiGianPhatBai);
				_soBaiConLai -= 1;
				RefreshSoBaiConLai();
			}

			Singleton<Manager.Audio>.Instance.PlaySoundDiv();
			yield return new WaitForSeconds(Const.ThoiGianChiaBai);
		}

		RefreshSoBaiConLai();
		// The shared card back is hidden once dealing ends. DiChuyenLaBai activates it again.
		_tempMatBai.SetActive(false);
	}

	/// <summary>
	/// Reveals a seat's cards. Seat 0 uses a row to the right, seat 2 a row that ends at its back
	/// card, and every other seat a column.
	/// </summary>
	public void HienThiBaiConLai(int indexP, List<int> danhSachBai)
	{
		for (var i = 0; i < danhSachBai.Count; i++)
		{
			var translate = Vector3.zero;
			if (indexP == 0)
				translate = new Vector3(20f + i * size.x * Const.HienThiBai_X, 0f, 0f);
			else if (indexP == 2)
				translate = new Vector3((-danhSachBai.Count + i + 1) * size.x / Const.HienThiBai_X, 0f, 0f);
			else
				translate = new Vector3(0f, -size.y * danhSachBai.Count / 3f + (danhSachBai.Count - i) * size.y / 1.5f,
					0f);
			var laBai = danhSachBai[i];
			_boBaiObj[laBai].transform.SetParent(_players[indexP].transform);
			// Every revealed card is dimmed first.
			_boBaiObj[laBai].GetComponent<Image>().color = Const.BoiDenLaBai_Nhat;
			if (indexP == 0)
			{
				if (!_isKetThuc)
					_boBaiObj[laBai].GetComponentInChildren<Image>().color = Color.white;
				_baiDaChon.Clear();
			}

			_boBaiObj[laBai].transform.localScale = Vector2.one * Const.ScaleSizeLaBai;
			_boBaiObj[laBai].transform.SetAsLastSibling();
			_matBaiVoHinh.transform.SetParent(_players[indexP].transform);
			_matBaiVoHinh.transform.localPosition = _backCards[indexP].transform.localPosition + translate;
			iTween.MoveTo(_boBaiObj[laBai], _matBaiVoHinh.transform.position, Const.ThoiGianPhatBai);
		}

		_backCards[indexP].SetActive(false);
	}

	/// <summary>
	/// Puts three cards back on the deck counter and hides every card whose parent's name contains
	/// that seat's PlayerN name.
	/// </summary>
	public void UpBai(int indexP)
	{
		_soBaiConLai += 3;
		RefreshSoBaiConLai();
		for (int i = 0; i < _boBaiObj.Count; i++)
		{
			if (_boBaiObj[i].transform.parent.name.Contains("Player" + (indexP + 1)))
			{
				_boBaiObj[i].SetActive(false);
			}
		}

		// A copy flies to the deck and is destroyed after its move tween; the seat's own back card
		// is only hidden, as the end-of-round display still places texts by it.
		var backCard = Instantiate(_backCards[indexP], _backCards[indexP].transform.parent);
		_backCards[indexP].SetActive(false);
		iTween.MoveTo(backCard, _boBaiMiddle.transform.position, Const.ThoiGianPhatBai);
		Destroy(backCard, Const.ThoiGianPhatBai + 0.1f);
	}

	/// <summary>
	/// The overlay, and with it a fresh bet range, only appears when it is seat 0's turn during
	/// Cuoc. Exactly one turn border stays lit.
	/// </summary>
	public void SetBorderDenLuot(int indexP)
	{
		_backOpacity.SetActive((indexP == 0 && _matchState == MatchState.Cuoc));
		if (_backOpacity.activeSelf)
		{
			ResetMucCuoc();
		}

		foreach (var obj in _borderAvatars)
		{
			obj.SetActive(false);
		}

		_borderAvatars[indexP].SetActive(true);
	}

	/// <summary>
	/// The bubble stays up until LatUpBoBai or SetupObjEnd hides all bubbles.
	/// </summary>
	public void Chat(int indexP, string content)
	{
		_chats[indexP].GetComponentInChildren<Text>().text = content;
		_chats[indexP].SetActive(true);
	}

	/// <summary>
	/// With laBai -1 the hand hint sits on the deck at full size. Otherwise it sits at half size on
	/// that card and adds an anBai click listener in place of the last hint's one, which
	/// XoaHetBanTay also removes; a null anBai throws on click.
	/// </summary>
	public void HienBanTay(int indexPlayer, int laBai, System.Action anBai = null)
	{
		GameObject target;
		Vector3 scale = Vector3.one;
		float y = -size.y / 2f;
		if (laBai == -1)
		{
			target = _boBaiMiddle;
			scale = Vector3.one;
			y = -size.y / 2f;
		}
		else
		{
			target = _boBaiObj[laBai];
			scale = Vector3.one / 2f;
			y = -size.y / 4f;
			// The wrapper is kept in a field because RemoveListener only removes the same delegate
			// instance that was added.
			if (_laBaiAn != null) _laBaiAn.GetComponent<Button>().onClick.RemoveListener(_anBai);
			_laBaiAn = target;
			_anBai = delegate { anBai(); };
			_laBaiAn.GetComponent<Button>().onClick.AddListener(_anBai);
		}

		// The prefab is loaded again on every call. Each hint is tracked so that XoaHetBanTay can
		// destroy all of them.
		var handPrefab = Resources.Load<GameObject>("Prefab/HandAnimate");
		var hand = Instantiate(handPrefab, target.transform);
		hand.transform.localPosition = new Vector3(0f, y, 0f);
		hand.transform.localScale = scale;
		_danhSachBanTay.Add(hand);
	}

	/// <summary>
	/// Detaches the click listener from the last hinted card, then destroys every hint.
	/// </summary>
	public void XoaHetBanTay()
	{
		if (_laBaiAn != null) _laBaiAn.GetComponent<Button>().onClick.RemoveListener(_anBai);
		for (var i = 0; i < _danhSachBanTay.Count; i++)
		{
			Destroy(_danhSachBanTay[i]);
		}

		_danhSachBanTay.Clear();
	}

	/// <summary>
	/// Moves one drawn card from the deck to a seat and lowers the counter. soLaBai is the seat's
	/// card count after the draw, so soLaBai 4 uses slot 3.
	/// </summary>
	public void DiChuyenLaBai(int indexP, int laBai, int soLaBai = 0, System.Action<int> chonLaBai = null)
	{
		_boBaiObj[laBai].transform.SetParent(_players[indexP].transform, true);
		if (indexP != 0)
		{
			// For opponents, the real card is parked at double scale at the back card, behind the
			// seat's other children. Only the shared back appears to fly.
			_tempMatBai.transform.localPosition = Vector3.zero;
			_tempMatBai.SetActive(true);
			_tempMatBai.GetComponent<Image>().enabled = true;
			_boBaiObj[laBai].transform.localPosition = _backCards[indexP].transform.localPosition;
			_boBaiObj[laBai].transform.localScale = Vector2.one * 2f;
			_boBaiObj[laBai].transform.SetAsFirstSibling();
			iTween.MoveTo(_tempMatBai, _backCards[indexP].transform.position, Const.ThoiGianPhatBai);
		}
		else
		{
			_matBaiVoHinh.transform.SetParent(_players[indexP].transform, true);
			var translate = new Vector3(20f + (soLaBai - 1) * size.x * Const.HienThiBai_X, 0f, 0f);
			_matBaiVoHinh.transform.localPosition = _backCards[indexP].transform.localPosition + translate;
			_boBaiObj[laBai].transform.localScale = Vector2.one * Const.ScaleSizeLaBai;
			_boBaiObj[laBai].transform.SetAsLastSibling();
			// Clicking seat 0's card passes its id to chonLaBai. DanhBai later removes this
			// listener, and a null chonLaBai throws on click.
			_boBaiObj[laBai].GetComponent<Button>().onClick.AddListener(delegate { chonLaBai(laBai); });
			iTween.MoveTo(_boBaiObj[laBai], _matBaiVoHinh.transform.position, Const.ThoiGianPhatBai);
		}

		_soBaiConLai--;
		RefreshSoBaiConLai();
		Singleton<Manager.Audio>.Instance.PlaySoundClick();
	}

	/// <summary>
	/// Plays the three cards whose ids are in h.ListCard x, y and z. Each card moves from the
	/// seat's back card toward the deck and is recorded in _dsBaiDaDanh, and the hand name is shown
	/// in the seat's chat bubble.
	/// </summary>
	public void DanhBai(int indexP, HitCard h)
	{
		var offsetX = 0f;
		var offsetY = 0f;
		for (var i = 0; i < 3; i++)
		{
			var laBai = -1;
			switch (i)
			{
			case 0:
				laBai = (int) h.ListCard.x;
				break;
			case 1:
				laBai = (int) h.ListCard.y;
				break;
			case 2:
				laBai = (int) h.ListCard.z;
				break;
			}

			_boBaiObj[laBai].GetComponentInChildren<Image>().color = Color.white;
			// Reparenting to Canvas/Cards keeps played cards on screen after the seat's own
			// children are hidden.
			_boBaiObj[laBai].transform.SetParent(GameObject.Find("Canvas/Cards").transform, true);
			_boBaiObj[laBai].transform.localScale = Vector2.one * Const.ScaleSizeLaBai_DaDanh;
			_boBaiObj[laBai].transform.position = _backCards[indexP].transform.position;
			_boBaiObj[laBai].GetComponent<Button>().onClick.RemoveAllListeners();
			_boBaiObj[laBai].transform.SetAsLastSibling();
			var position = _boBaiMiddle.transform.position - _boBaiObj[laBai].transform.position;
			// Each card travels a fifth of the horizontal gap and about half the vertical gap
			// toward the deck.
			var translate = new Vector3(position.x / 5f, position.y / 2.1f, 0);
			// Cards are spaced 0.7 card widths apart, converted from pixels to world units. i = 0,
			// 1 and 2 give offsets of -0.7, 0 and +0.7 widths.
			var translate2 = new Vector3(size.x * ((i - 1) * 0.7f) / cardSprite.pixelsPerUnit + offsetX, offsetY, 0f);
			iTween.MoveTo(_boBaiObj[laBai], _backCards[indexP].transform.position + translate + translate2,
				Const.ThoiGianPhatBai);
			_dsBaiDaDanh[indexP].Add(_boBaiObj[laBai]);
		}

		_backCards[indexP].SetActive(false);
		if (indexP == 0)
			_backOpacity.SetActive(false);
		Chat(indexP, GetNameHitcard(h));
		Singleton<Manager.Audio>.Instance.PlaySoundHitCard();
	}

	/// <summary>
	/// Uses rich-text color tags. Scores 10 to 13 get yellow labels, 0 gets grey, and any other
	/// score is shown as a plain number after a space.
	/// </summary>
	private string GetNameHitcard(HitCard h)
	{
		if (h.Score == 10)
		{
			return "<color=#ffff00ff> 10</color>";
		}

		if (h.Score == 11)
		{
			return "<color=#ffff00ff>" + LeanLocalization.GetTranslationText("HUMAN") + "</color>";
		}

		if (h.Score == 12)
		{
			return "<color=#ffff00ff>" + LeanLocalization.GetTranslationText("TRIAD") + "</color>";
		}

		if (h.Score == 13)
		{
			return "<color=#ffff00ff>" + LeanLocalization.GetTranslationText("TRIPLE") + "</color>";
		}

		if (h.Score == 0)
		{
			return "<color=#D0D0D0FF>" + LeanLocalization.GetTranslationText("ZERO") + "</color>";
		}

		return " " + h.Score.ToString();
	}

	/// <summary>
	/// Turns every played card face down by copying the deck's first child Image sprite onto it,
	/// and hides all chat bubbles.
	/// </summary>
	public void LatUpBoBai()
	{
		foreach (var kvp in _dsBaiDaDanh)
		{
			foreach (var item in kvp.Value)
			{
				item.GetComponent<Image>().sprite = _boBaiMiddle.GetComponentInChildren<Image>().sprite;
			}
		}

		foreach (var item in _chats)
		{
			item.SetActive(false);
		}
	}

	/// <summary>
	/// Takes one entry per seat. Zero entries show nothing. A gain calls every chip in flight to
	/// that seat. A loss adds to the pot and sends ceil(loss / SoTienCuoc) chips to the middle, so
	/// a loss of 250 at unit 100 sends 3.
	/// </summary>
	public void ThayDoiXu(List<ObscuredLong> soTienThayDoi)
	{
		ObscuredLong addedToPot = 0L;
		for (var i = 0; i < soTienThayDoi.Count; i++)
		{
			var soTien = soTienThayDoi[i];
			if (soTien == 0L && !_isKetThuc )
			{
				continue;
			}

			GameObject textMoney;
			var sign = string.Empty;
			if (soTien > 0L)
			{
				textMoney = Instantiate(preTextInc, _avatars[i].transform, false);
				sign = "+";
				FlyingAllCoinsToPlayer(i);
			}
			else if (soTien < 0L)
			{
				addedToPot += -soTien;
				textMoney = Instantiate(preTextDec, _avatars[i].transform, false);
				var coins = (float) -soTien / _context.GetThongSoVanBai.SoTienCuoc;
				FlyingListCoinsToMiddle(i, (int) Mathf.Ceil(coins));
			}
			else
			{
				continue;
			}

			textMoney.GetComponent<Text>().text = sign + soTien.ToString("N0");
			ConfigTextMoney(textMoney);
			if (i == 0 && soTien > 0 && showedVideoPromote && VideoPromoteManager.IsRewarded)
			{
				// When a video showed and was rewarded, seat 0's gain is shown halved with "x2",
				// so +2000 reads "+1000x2".
				textMoney.GetComponent<Text>().text = sign + (soTien / 2L).ToString("N0") + "x2";
			}

			var position = _boBaiMiddle.transform.position - textMoney.transform.position;
			var translate = new Vector3(position.x / 5f, position.y / 2f, 0f);
			iTween.MoveTo(textMoney, _backCards[i].transform.position + translate, Const.ThoiGianPhatBai);
			// Before the round ends, texts fade on a timer. After it ends they are kept in
			// _listTextMoney.
			if (!_isKetThuc)
				Destroy(textMoney, Const.ThoiGianChangeXu);
			_listTextMoney.Add(textMoney);
			Debug.Log("So xu: " + i + ": " + soTienThayDoi[i]);
		}

		// Shows one "+" text on the deck for the total lost this call and adds that total to the
		// pot label.
		if (addedToPot > 0)
		{
			var potText = Instantiate(preTextInc, _boBaiMiddle.transform, false);
			var text = "+";
			potText.GetComponent<Text>().text = text + addedToPot.ToString("N0");
			ConfigTextMoney(potText);
			if (!_isKetThuc)
				Destroy(potText, Const.ThoiGianChangeXu);
			_listTextMoney.Add(potText);
			_totalBet += addedToPot;
			_totalBetText.text = _totalBet.ToString("N0");
		}

		// The end sound depends only on seat 0's change: Lose, Win, or GoodResult for zero.
		if (_isKetThuc)
		{
			if (soTienThayDoi[0] < 0L)
				Singleton<Manager.Audio>.Instance.PlayAudio("Lose");
			else if (soTienThayDoi[0] > 0L)
				Singleton<Manager.Audio>.Instance.PlayAudio("Win");
			else
				Singleton<Manager.Audio>.Instance.PlayAudio("GoodResult");
		}
	}

	/// <summary>
	/// Gives the text its own canvas sorting so it draws above the cards. The prefab must carry
	/// both Text and Canvas.
	/// </summary>
	private void ConfigTextMoney(GameObject textMoney)
	{
		textMoney.GetComponent<Text>().fontSize = 130;
		textMoney.GetComponent<Canvas>().overrideSorting = true;
		textMoney.GetComponent<Canvas>().sortingLayerName = "UI";
		textMoney.GetComponent<Canvas>().sortingOrder = 1;
	}

	/// <summary>
	/// Clears earlier texts, then puts a win flare and the rank number on every seat. The keys of
	/// dsXepHang must run from 0 to Count - 1.
	/// </summary>
	public void HetBaiLat(Dictionary<int, int> dsXepHang)
	{
		XoaAllTextVaParticle();

		if (dsXepHang[0] == 1 || dsXepHang[0] == 2)
		{
			if (!_activeButtonTua)
			{
				_activeButtonTua = true;
			}
		}

		for (var index = 0; index < dsXepHang.Count; index++)
		{
			GameObject flare = null;
			GameObject rankText = null;
			Debug.Log("Xep hang nguoi choi: " + index + ":" + dsXepHang[index]);

			flare = Instantiate(preFlareWin, _avatars[index].transform, false);
			rankText = Instantiate(preTextInc, _avatars[index].transform, false);
			rankText.GetComponent<Text>().text = dsXepHang[index].ToString();

			_backCards[index].SetActive(false);
			if (rankText != null)
			{
				rankText.GetComponent<Text>().resizeTextForBestFit = true;
				rankText.GetComponent<Text>().horizontalOverflow = HorizontalWrapMode.Wrap;
				rankText.GetComponent<Canvas>().overrideSorting = true;
				rankText.GetComponent<Canvas>().sortingLayerName = "UI";
				rankText.GetComponent<Canvas>().sortingOrder = 1;
				_listTextParticle.Add(rankText);
			}

			if (flare != null)
			{
				flare.GetComponent<Canvas>().overrideSorting = true;
				flare.GetComponent<Canvas>().sortingLayerName = "UI";
				flare.GetComponent<Canvas>().sortingOrder = 0;
				_listTextParticle.Add(flare);
			}
		}
	}

	/// <summary>
	/// Sets _isKetThuc first, so later ThayDoiXu calls keep their texts. Rank 1 gets WIN. Other
	/// ranks get RETURN_CHIP if their change is positive, and LOSE otherwise.
	/// </summary>
	public void KetThuc(List<ObscuredLong> soTienThayDoi, Dictionary<int, int> dsXepHang)
	{
		_isKetThuc = true;
		bxh = dsXepHang;
		SetupObjEnd();
		for (var index = 0; index < dsXepHang.Count; index++)
		{
			BoiDenBaiDaDanh(index);
			Debug.Log("Xep hang nguoi choi: " + index + ":" + dsXepHang[index]);
			GameObject flare;
			GameObject resultText;
			switch (dsXepHang[index])
			{
			case 1:
			{
				flare = Instantiate(preFlareWin, _avatars[index].transform, false);
				resultText = Instantiate(preTextInc, _avatars[index].transform, false);
				resultText.GetComponent<Text>().text = LeanLocalization.GetTranslationText("WIN").ToUpper();
				break;
			}
			default:
			{
				flare = Instantiate(preFlareLose, _avatars[index].transform, false);
				resultText = Instantiate(preTextDec, _avatars[index].transform, false);
				if (soTienThayDoi[index] > 0)
				{
					resultText.GetComponent<Text>().text =
						LeanLocalization.GetTranslationText("RETURN_CHIP").ToUpper();
				}
				else
				{
					resultText.GetComponent<Text>().text = LeanLocalization.GetTranslationText("LOSE").ToUpper();
				}

				break;
			}
			}

			resultText.GetComponent<Text>().resizeTextForBestFit = false;
			resultText.GetComponent<Text>().horizontalOverflow = HorizontalWrapMode.Overflow;
			resultText.GetComponent<Canvas>().overrideSorting = true;
			resultText.GetComponent<Canvas>().sortingLayerName = "UI";
			resultText.GetComponent<Canvas>().sortingOrder = 1;
			resultText.GetComponent<Text>().fontSize = 80;
			flare.GetComponent<Canvas>().overrideSorting = true;
			flare.GetComponent<Canvas>().sortingLayerName = "UI";
			flare.GetComponent<Canvas>().sortingOrder = 0;
			_listTextParticle.Add(flare);
			_listTextParticle.Add(resultText);
		}

		StartCoroutine(ShowVideoKetThuc(soTienThayDoi));
	}

	/// <summary>
	/// Waits half of ThoiGianChoAI, offers a win video if seat 0 ranked first with a gain, or a
	/// lose video if it lost, and waits for the video to finish. The balance is updated here unless
	/// a video ended rewarded.
	/// </summary>
	private IEnumerator ShowVideoKetThuc(List<ObscuredLong> soTienThayDoi)
	{
		yield return new WaitForSeconds(Const.ThoiGianChoAI / 2f);
		var rank = bxh[0];
		if (rank == 1 && (long) soTienThayDoi[0] > 0)
		{
			if (VideoPromoteManager.ShowEndGamePromoteWin())
			{
				showedVideoPromote = true;
				yield return new WaitUntil(() => VideoPromoteManager.isDone && VideoPromoteManager.isFillingDone);
			}
		}
		else if ((long) soTienThayDoi[0] < 0 && VideoPromoteManager.ShowEndGamePromoteLose())
		{
			showedVideoPromote = true;
			yield return new WaitUntil(() => VideoPromoteManager.isDone && VideoPromoteManager.isFillingDone);
		}

		yield return new WaitForSeconds(0.5f);
		Debug.Log(VideoPromoteManager.IsRewarded);
		if (!showedVideoPromote)
		{
			// Without a video, the balance is updated and an interstitial ad follows two seconds
			// later.
			_context.UpdateXu();
			yield return new WaitForSeconds(2f);
			Singleton<AdMobManager>.Instance.ShowInterstitial();
		}
		else if (!VideoPromoteManager.IsRewarded)
		{
			_context.UpdateXu();
		}

		// The level-up check is given a callback that starts a new round and one that spawns the
		// level-up effect. The replay button then appears.
		LevelManager.XuLyLevelUp((() => { _context.TaoBanChoiMoi(); }),
			(() => { Instantiate(Resources.Load("Particles/Levelup")); }), null);
		_buttonChoiLai.SetActive(true);
	}


	/// <summary>
	/// target = chip text + (deck - chip text) + offset, which lands the coin within one unit of
	/// the deck.
	/// </summary>
	private void FlyingCoinsToMiddle(int player)
	{
		var offsetX = Random.Range(-1f, 1f);
		var offsetY = Random.Range(-1f, 1f);
		var coin = Instantiate(preFlyingCoin, _mainCanvas.transform);
		coin.transform.position = _xuTexts[player].transform.position;
		coin.transform.SetAsLastSibling();
		var position = _boBaiMiddle.transform.position - coin.transform.position;
		var end = new Vector3(position.x + offsetX, position.y + offsetY, 0f);
		var target = _xuTexts[player].transform.position + end;
		coin.GetComponent<FlyingCoin>().MoveTo(target, Const.ThoiGianPhatBai * 3f, false);
		flyingCoinScripts.Add(coin.GetComponent<FlyingCoin>());
	}

	/// <summary>
	/// All coins share one random offset and form a grid. i / 10 moves to a new 0.6 column every
	/// ten coins, and i % 10 steps 0.1 within a column, so coin 13 gets +0.6 and +0.3.
	/// </summary>
	private void FlyingListCoinsToMiddle(int player, int count)
	{
		var offsetX = Random.Range(-0.5f, 0.5f);
		var offsetY = Random.Range(-0.5f, 0.5f);
		for (var i = 0; i < count; i++)
		{
			var coin = Instantiate(preFlyingCoin, _mainCanvas.transform);
			coin.transform.position = _xuTexts[player].transform.position;
			coin.transform.SetSiblingIndex(flyingCoinScripts.Count + 2);
			var position = _boBaiMiddle.transform.position - coin.transform.position;
			var translate = new Vector3(position.x / 1.5f + offsetX + i / 10 * 0.6f, position.y / 1.5f + offsetY + i % 10 * 0.1f, 0f);
			var target = _xuTexts[player].transform.position + translate;
			coin.GetComponent<FlyingCoin>().MoveTo(target, Const.ThoiGianPhatBai * 3f, false);
			flyingCoinScripts.Add(coin.GetComponent<FlyingCoin>());
		}
	}

	/// <summary>
	/// Hides the pot label's parent and sends every live tracked coin to the winner's chip text.
	/// </summary>
	private void FlyingAllCoinsToPlayer(int winner)
	{
		_totalBetText.transform.parent.gameObject.SetActive(false);
		for (var i = 0; i < flyingCoinScripts.Count; i++)
		{
			if (flyingCoinScripts[i] != null)
			{
				flyingCoinScripts[i].GetComponent<FlyingCoin>().MoveTo(_xuTexts[winner].transform.position,
					Const.ThoiGianPhatBai * 3f, true);
			}
			else
			{
				// Destroyed coins compare equal to null and are dropped. The i-- makes sure the
				// element shifted into slot i is still visited.
				flyingCoinScripts.RemoveAt(i);
				i--;
			}
		}
	}

	/// <summary>
	/// A null sprite means no emotion is showing. A new emotion that arrives while one is on screen
	/// is dropped.
	/// </summary>
	public void ShowEmotion(int index, Sprite myEmotionSprite)
	{
		if (_emotionImages[index].sprite == null)
		{
			StartCoroutine(ShowEmotionCoroutine(index, myEmotionSprite));
		}
	}

	/// <summary>
	/// Shows the emotion on top for three seconds, then clears the sprite so the next one can show.
	/// </summary>
	private IEnumerator ShowEmotionCoroutine(int index, Sprite myEmotionSprite)
	{
		_emotionImages[index].transform.SetAsLastSibling();
		_emotionImages[index].sprite = myEmotionSprite;
		_emotionImages[index].gameObject.SetActive(true);
		yield return new WaitForSeconds(3f);
		_emotionImages[index].sprite = null;
		_emotionImages[index].gameObject.SetActive(false);
	}

	public void PlayVoice(int index, AudioClip[] audio)
	{
		StartCoroutine(PlayVoiceCoroutine(index, audio));
	}

	/// <summary>
	/// Does nothing unless the giong_noi switch is on. Clips play in order, each waiting its own
	/// length.
	/// </summary>
	private IEnumerator PlayVoiceCoroutine(int index, AudioClip[] audio)
	{
		if (!Switcher.Get("giong_noi")) yield break;
		// Waits for the current clip to end.
		yield return new WaitUntil(() => !_voiceSources.isPlaying);
		if (audio == null)
		{
			yield break;
		}

		foreach (var au in audio)
		{
			_voiceSources.PlayOneShot(au);
			yield return new WaitForSeconds(au.length);
		}
	}

	public void OpenThemXu()
	{
		_popupThemXU.SetActive(true);
	}

	/// <summary>
	/// The deck object is hidden at zero or below. Only SetupObjBegin, called from Awake, shows it
	/// again.
	/// </summary>
	private void RefreshSoBaiConLai()
	{
		_numberCardLeft.text = _soBaiConLai.ToString();
		if (_soBaiConLai <= 0)
		{
			_boBaiMiddle.SetActive(false);
		}
	}

	/// <summary>
	/// Applies the same dim color that HienThiBaiConLai uses to every card this seat played.
	/// </summary>
	private void BoiDenBaiDaDanh(int indexP)
	{
		foreach (var item in _dsBaiDaDanh[indexP])
		{
			item.GetComponent<Image>().color = Const.BoiDenLaBai_Nhat;
		}
	}

	private void SetupObjBegin()
	{
		_boBaiMiddle.SetActive(true);
		_tempMatBai.SetActive(true);
		_backOpacity.SetActive(false);
		_popupThemXU.SetActive(false);
	}

	/// <summary>
	/// Hides the deck, shared back, overlay, bubbles and borders, and clears rank texts and flares
	/// before results are drawn.
	/// </summary>
	private void SetupObjEnd()
	{
		_boBaiMiddle.SetActive(false);
		_tempMatBai.SetActive(false);
		_backOpacity.SetActive(false);
		_baiDaChon.Clear();
		XoaAllTextVaParticle();
		foreach (var item in _chats)
		{
			item.SetActive(false);
		}

		foreach (var item in _borderAvatars)
		{
			item.SetActive(false);
		}
	}

	/// <summary>
	/// The null check skips objects that were already destroyed.
	/// </summary>
	private void XoaAllTextVaParticle()
	{
		for (var i = 0; i < _listTextParticle.Count; i++)
		{
			if (_listTextParticle[i] != null)
			{
				Destroy(_listTextParticle[i]);
			}
		}

		_listTextParticle.Clear();
	}

	/// <summary>
	/// Removes only entries that have a Text, leaving flares. The i-- after Remove rechecks the
	/// element that shifted into slot i.
	/// </summary>
	private void XoaAllText()
	{
		for (var i = 0; i < _listTextParticle.Count; i++)
		{
			if (_listTextParticle[i] != null && _listTextParticle[i].GetComponent<Text>() != null)
			{
				var textObject = _listTextParticle[i];
				_listTextParticle.Remove(textObject);
				Destroy(textObject);
				i--;
			}
		}
	}

	private void XoaAllTextMoney()
	{
		for (var i = 0; i < _listTextMoney.Count; i++)
		{
			if (_listTextMoney[i] != null)
			{
				Destroy(_listTextMoney[i]);
			}
		}

		_listTextMoney.Clear();
	}

	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so this loads chip (0) to chip
	/// (11). Each read loads a new random sprite.
	/// </summary>
	private Sprite RandomAvatarBackground
	{
		get
		{
			var index = Random.Range(0, 12);
			var result = Resources.Load<Sprite>("Sprites/Chips/chip (" + index + ")");
			return result;
		}
	}
}
