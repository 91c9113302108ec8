/*
 * Runs a batch of simulated card matches for testing. Awake writes the bet and the player count
 * into ObscuredPrefs before ThongSoVanBai is built, because that constructor reads those keys. It
 * then creates players with equal starting coins and hands them to an EnviromentTest. The ThiDau
 * coroutine plays SoVan_DinhDanh rounds one after another and logs each player's coins after every
 * round.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class Test : MonoBehaviour
{
    private EnviromentTest _enviroment;
    private ThongSoVanBai _thongSoVanBai;
    private List<ThongTinNguoiChoi> _playerInfos = new List<ThongTinNguoiChoi>();
    private SortedDictionary<string, long> _listAIXu = new SortedDictionary<string, long> ();
    private SortedDictionary<string, int> _soLanThiDauCuaAI = new SortedDictionary<string, int>();

    public enum KieuThiDau
    {
        Random,
        XacDinh
    }

    public int SoVan_DinhDanh = 100;
    public int SoNguoiChoi = 8;
    public long SoTienKhoiTao = 100000;
    public long SoTienCuoc = 100;

    void Awake()
    {
        ObscuredPrefs.SetLong("moneyBet", SoTienCuoc);
        ObscuredPrefs.SetInt("soNguoiChoi", SoNguoiChoi);
        ObscuredPrefs.Save();
        _thongSoVanBai = new ThongSoVanBai();
        KhoiTaoNguoiChoiTest();
        _enviroment = new EnviromentTest(_thongSoVanBai, _playerInfos, null);
       
            StartCoroutine(ThiDau(SoVan_DinhDanh));
        
    }

    IEnumerator ThiDau(int soVan)
    {
        for (var i = 0; i < soVan; i++)
            {
                // Yielding the nested coroutine waits until the round has fully finished before
                // the coins are logged.
                yield return StartCoroutine(_enviroment.DanhBai());
                Debug.Log(i + ". Xong!");
                for(int j = 0; j < _thongSoVanBai.SoNguoiChoi; j++)
                {
                    Debug.Log(i + ". So xu nguoi choi: "+ j + " la: " + _playerInfos[j].SoXu);
                }
            }
}

    private void KhoiTaoNguoiChoiTest()
    {
        // Seat i starts with avatar and name id i. With 8 players, the ids are 0 to 7.
        var rndId= new int[_thongSoVanBai.SoNguoiChoi];
        for (var i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
        {
            rndId[i] = i;
        }

        for (var i = 0; i < _thongSoVanBai.SoNguoiChoi; i++)
        {
            // Ids past the sprite count are replaced by a random id among the last 9 sprites.
            // These replacements are not checked against ids already in use.
            if(rndId[i] >= AvatarSetting.GetSprites.Length)
            {
                rndId[i] = UnityEngine.Random.Range(AvatarSetting.GetSprites.Length - 9, AvatarSetting.GetSprites.Length);
            }

            var player = new ThongTinNguoiChoi(SoTienKhoiTao, AvatarSetting.GetName(rndId[i]), rndId[i]);
            // If the list already holds a full table, each seat is overwritten in place instead of
            // being appended.
            if (_playerInfos.Count == _thongSoVanBai.SoNguoiChoi) _playerInfos[i] = player;
            else _playerInfos.Add(player);
        }
    }

   
}
