using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
///     Chia bai event argument
/// </summary>
public class ChiaBaiEventArgs : EventArgs {
    private int _playerIndex;

    /// <summary>
    ///     Danh sach la bai dc chia cho nguoi choi se co 3 la bai
    /// </summary>
    private List<int> _danhSachQuanBai;

    /// <summary>
    /// The list is kept as given; the table hands over its own copy.
    /// </summary>
    public ChiaBaiEventArgs(int p, List<int> d) {
        _playerIndex = p;
        _danhSachQuanBai = d;
    }

    public int PlayerIndex {
        get { return _playerIndex; }
    }

    public List<int> DanhSachQuanBai {
        get { return _danhSachQuanBai; }
    }
}

public class NguoiChoiLaBaiEventArgs : EventArgs {
    private HitCard _laBai;

    private int _playerIndex;

    public NguoiChoiLaBaiEventArgs(int p, HitCard l) {
        _playerIndex = p;
        _laBai = l;
    }

    public int PlayerIndex {
        get { return _playerIndex; }
    }

    public HitCard LaBai {
        get { return _laBai; }
    }
}

public class ThayDoiXuEventArgs : EventArgs {
    /// <summary>
    ///     Danh sach xu thay doi, moi phan tu tuong ung voi mot nguoi choi
    /// </summary>
    private List<ObscuredLong> _soXuThayDoi;

    public ThayDoiXuEventArgs(List<ObscuredLong> s) {
        // Copied because the table clears its own list right after raising the event.
        _soXuThayDoi = new List<ObscuredLong>(s);
    }


    public List<ObscuredLong> SoXuThayDoi {
        get { return _soXuThayDoi; }
    }
}

public class KetThucVanEventArgs : EventArgs {
    /// <summary>
    ///     Danh sach xu thay doi, moi phan tu tuong ung voi mot nguoi choi
    /// </summary>
    private List<ObscuredLong> _soXuThayDoi;

    private Dictionary<int, int> _danhSachXepHang;

    /// <param name="s">Danh sach xu thay doi, moi phan tu tuong ung voi mot nguoi choi</param>
    public KetThucVanEventArgs(List<ObscuredLong> s, Dictionary<int, int> d) {
        // Not copied: holds the table's live list, so later changes on the table show here.
        _soXuThayDoi = s;
        _danhSachXepHang = d;
    }


    public List<ObscuredLong> SoXuThayDoi {
        get { return _soXuThayDoi; }
    }

    public Dictionary<int, int> DanhSachXepHang {
        get { return _danhSachXepHang; }
    }
}

public class HetBaiLatEventArgs : EventArgs {
    private Dictionary<int, int> _danhSachXepHang;

    public HetBaiLatEventArgs(Dictionary<int, int> d) {
        _danhSachXepHang = d;
    }


    public Dictionary<int, int> DanhSachXepHang {
        get { return _danhSachXepHang; }
    }
}

public class WaitForPlayerEventArgs : EventArgs {
    private int _playerIndex;

    public WaitForPlayerEventArgs(int p) {
        _playerIndex = p;
    }

    public int PlayerIndex {
        get { return _playerIndex; }
    }
}

public class ChuyenBaiEventArgs : EventArgs {
    private int _laBai;
    private int _nguoiChuyen;

    private int _nguoiNhan;

    /// <summary>
    /// p1 gives card l to p2.
    /// </summary>
    public ChuyenBaiEventArgs(int p1, int p2, int l) {
        _nguoiChuyen = p1;
        _nguoiNhan = p2;
        _laBai = l;
    }

    public int NguoiChuyen {
        get { return _nguoiChuyen; }
    }

    public int NguoiNhan {
        get { return _nguoiNhan; }
    }

    public int LaBai {
        get { return _laBai; }
    }
}

public class GuiBaiEventArgs : EventArgs {
    private int _indexPhom;
    private int _laBai;
    private int _nguoiChuyen;

    private int _nguoiNhan;

    /// <summary>
    /// p1 sends card q to meld i of p2.
    /// </summary>
    public GuiBaiEventArgs(int p1, int p2, int i, int q) {
        _nguoiChuyen = p1;
        _nguoiNhan = p2;
        _indexPhom = i;
        _laBai = q;
    }

    public int NguoiChuyen {
        get { return _nguoiChuyen; }
    }

    public int NguoiNhan {
        get { return _nguoiNhan; }
    }

    public int IndexPhom {
        get { return _indexPhom; }
    }

    public int LaBai {
        get { return _laBai; }
    }
}

public class HaPhomEventArgs : EventArgs {
    private Dictionary<int, List<int>> _danhSachPhomHa;

    private int _playerIndex;

    public HaPhomEventArgs(int p, Dictionary<int, List<int>> d) {
        _playerIndex = p;
        _danhSachPhomHa = d;
    }

    public int PlayerIndex {
        get { return _playerIndex; }
    }

    public Dictionary<int, List<int>> DanhSachPhomHa {
        get { return _danhSachPhomHa; }
    }
}

/// <summary>
///     Doi luot nguoi choi
///     int -> Player index
/// </summary>
public class DoiLuotEventArgs : EventArgs {
    private int _playerIndex;

    /// <summary>
    ///     Initializes a new instance of the <see cref="DoiLuotEventArgs" /> class.
    /// </summary>
    /// <param name="p">Player index.</param>
    public DoiLuotEventArgs(int p) {
        _playerIndex = p;
    }

    public int PlayerIndex {
        get { return _playerIndex; }
    }
}
