using System.Collections.Generic;
using UnityEngine;

namespace Lieng
{
    public class TurnManager
    {
        #region Fields

        private int _soNguoiChoi;
        private int _nguoiChoiDauTien;
        /// <summary>
        /// _vaoVong[i] means seat i still takes part in the current round; _hadWin[i] means seat i
        /// has finished (set by SetHadWin or SetCong).
        /// </summary>
        private bool[] _vaoVong;
        private bool[] _hadWin;
        private bool _huongSai;
        /// <summary>
        /// -2 means no seat has finished since the last ResetNewRound.
        /// </summary>
        private int _lastWinPlayer = -2;
        private bool _needReset = true;
        private int _currentTurn = -1;
        private Dictionary<int, int> _roundCount = new Dictionary<int, int>();
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Leaves _vaoVong and _hadWin unallocated. Only the two-argument constructor creates them
        /// and runs Init.
        /// </summary>
        public TurnManager()
        {
            _soNguoiChoi = 4;
            _nguoiChoiDauTien = 0;
            _currentTurn = _nguoiChoiDauTien;
        }
        public TurnManager(int soNguoiChoi, int nguoiChoiDauTien)
        {
            _soNguoiChoi = soNguoiChoi;
            _nguoiChoiDauTien = nguoiChoiDauTien;
            _currentTurn = nguoiChoiDauTien;
            _vaoVong = new bool[_soNguoiChoi];
            _hadWin = new bool[_soNguoiChoi];
            Init();
        }

        #endregion Constructors

        #region Methods

        public void Init()
        {
            _needReset = false;
            for (int i = 0; i < _soNguoiChoi; i++)
            {
                _vaoVong[i] = true;
                _hadWin[i] = false;
                _roundCount[i] = 0;
            }
        }

        public void ResetNewRound()
        {
            _needReset = false;

            // Tìm người đầu tiên dành quyền supper
            int playerWinRound = -1;
            // First choice is the lowest seat still in the round that has not finished.
            for (int i = 0; i < _soNguoiChoi; i++)
            {
                if (_vaoVong[i] && !_hadWin[i])
                {
                    playerWinRound = i;
                    break;
                }
            }

            // Nếu có hướng sai mới đánh tiep theo thứ tự
            if (_huongSai || playerWinRound == -1)
            {
                // When NextTurn lost the turn (an empty round or only a finished seat left) or no
                // candidate was found, scan up to two laps from the seat after the last finisher
                // (seat 0 when none) for the first unfinished seat.
                for (int i = Mathf.Max(_lastWinPlayer + 1, 0); i < _lastWinPlayer + 2 * _soNguoiChoi; i++)
                {
                    if (!_hadWin[i % _soNguoiChoi])
                    {
                        playerWinRound = i % _soNguoiChoi;
                        break;
                    }
                }
                Debug.Log("Huong sai!");
            }
            else // Nếu chỉ còn 1 người đang vào vòng
            {
                Debug.Log("Con duy nhat 1 nguoi!");
            }

            // Get player supper win last round
            Debug.Log("[TurnManager] Reset new round playerWinRound: " + playerWinRound);

            _currentTurn = playerWinRound;

            // Reset trạng thái vào vòng
            for (int i = 0; i < _soNguoiChoi; i++)
            {
                // Finished seats stay out of the new round and everyone else rejoins. Turn counts
                // restart, with the opener's set to 1.
                if (!_hadWin[i])
                {
                    _vaoVong[i] = true;
                }
                else
                {
                    _vaoVong[i] = false;
                }
                _roundCount[i] = 0;
            }
            _roundCount[GetCurrentTurn()]++;
            _lastWinPlayer = -2;

            Debug.Log("Round Histore: " + GetCurrentTurn());
        }

        public void SetFalseRound(int playerIndex)
        {
            _vaoVong[playerIndex] = false;
        }

        public void NextTurn()
        {
            // NeedReset stays true unless the multi-seat search below finds the next seat.
            _needReset = true;
            _huongSai = false;
            int currentIndex = _currentTurn;

            int playerIndexInRound = 0;
            int countPlayerInRound = 0;
            for (int i = 0; i < _soNguoiChoi; i++)
            {
                Debug.Log(string.Format("Hit round : vao vong {0}:{1}", _vaoVong[i], _roundCount[i]));

                if ((_vaoVong[i]))
                {
                    // 1 trong cac nguoi dang vao vong
                    playerIndexInRound = i;

                    // dem so luong nguoi dang vao vong
                    countPlayerInRound++;
                }
            }

            switch (countPlayerInRound)
            {
                // No one is left in the round, so _huongSai makes ResetNewRound pick the opener
                // from the last finisher onward.
                case 0: // Khong co ai
                    {
                        _huongSai = true;
                        break;
                    }
                case 1: // Chi co 1 nguoi dang vao vong
                    {
                        if (_hadWin[playerIndexInRound]) // Neu nguoi do da het bai
                        {
                            _huongSai = true;
                        }
                        else // Neu nguoi do chua het bai
                        {
                            // The lone remaining seat takes the turn, but NeedReset stays true and
                            // its count is not raised.
                            _currentTurn = playerIndexInRound;
                        }
                        break;
                    }
                default: // Nhieu nguoi dang vao vong
                    {
                        // Tìm người đánh tiếp theo
                        for (int i = 0; i < _soNguoiChoi; i++)
                        {
                            // Tìm thử trường hợp thuan
                            currentIndex = (1 + currentIndex) % _soNguoiChoi;
                            // Walks at most one lap, and the current seat is checked last, so it
                            // keeps the turn only if no other seat is eligible.
                            if (_vaoVong[currentIndex] && !_hadWin[currentIndex])
                            {
                                _needReset = false; // Tim duoc nguoi vao vong va chua bai
                                _currentTurn = currentIndex;
                                break;
                            }
                        }
                        break;
                    }
            }
            if (!_needReset)
                _roundCount[GetCurrentTurn()]++;

            // in history round
            Debug.Log("Round Histore: " + GetCurrentTurn());

            // reset vao vong
            if (countPlayerInRound <= 2)
            {
                Debug.Log("_lastWinPlayer == _currentTurn");
                // With two or fewer seats in the round, finished seats are dropped from it.
                for (int i = 0; i < _soNguoiChoi; i++)
                {
                    if (_hadWin[i])
                        _vaoVong[i] = false;
                }
            }
        }
        /// <summary>
        /// Puts seat n back in the round, gives it the turn and counts one turn for it.
        /// </summary>
        public void SetCountPlayerInRound(int n)
        {
            _vaoVong[n] = true;
            _currentTurn = n;
            _roundCount[GetCurrentTurn()]++;
            Debug.Log("Round Histore: " + GetCurrentTurn());


        }

        public void ResetVaoVong()
        {
            for (int i = 0; i < _soNguoiChoi; i++)
            {
                _vaoVong[i] = true;
            }
        }
        public static TurnManager Instance = new TurnManager();
        public bool GetHadWin(int index)
        {
            // Out-of-range seats read as finished.
            if (index < 0 || index >= _hadWin.Length)
                return true;
            return _hadWin[index];
        }

        public int GetCurrentTurn()
        {
            return _currentTurn;
        }

        public int GetSoNguoiChoiConDanh
        {
            get
            {
                int result = 0;
                foreach (bool isWin in _hadWin)
                    if (!isWin) { result++; }
                return result;
            }
        }

        /// <summary>
        /// Both methods mark the seat finished, but only this one records it as the last finisher
        /// that ResetNewRound scans from; SetCong leaves _lastWinPlayer unchanged.
        /// </summary>
        public void SetHadWin(int playerIndex)
        {
            _hadWin[playerIndex] = true;
            _lastWinPlayer = playerIndex;
        }

        public void SetCong(int playerIndex)
        {
            _hadWin[playerIndex] = true;
        }

        public bool NeedReset
        {
            get { return _needReset; }
        }

        #endregion Methods
    }
}
