/*
 * Loads one language's worth of user-facing text for the card game and keeps it in a single shared
 * object. The constructor reads the stored "language" preference through ObscuredPrefs and calls
 * one of two private methods, which fill the inherited string fields and arrays with English or
 * Vietnamese text. Callers reach the shared object through Instance, and the static count
 * properties read array lengths through it. Changing the preference has no effect on its own:
 * ResetNgonNgu must be called afterwards to rebuild the object from the new value.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Lieng.NgonNgu
{
    /// <summary>
    /// Adds no fields of its own. Everything the two language methods assign belongs to the base
    /// class, so at any moment each field holds text from only one of the two languages.
    /// </summary>
    public class NgonNguFactory : NgonNguAbstract
    {
        /// <summary>
        /// Runs once per instance, either from the static field initializer on first use of the
        /// type or from ResetNgonNgu. It reads the stored preference each time, so the object
        /// always reflects the value saved at the moment it was built.
        /// </summary>
        public NgonNguFactory()
        {
            // The value is compared by exact, case-sensitive string match. "English" or "en" would
            // therefore not select English and would fall through to the default branch.
            string NN = ObscuredPrefs.GetString("language");
            // Only two outcomes exist. "english" loads English text. "vietnamese", a missing key
            // or any other value all load Vietnamese, so Vietnamese is the fallback language.
            switch (NN)
            {
                // This is the only path to TiengAnh. Whatever code writes the preference must
                // store exactly this lowercase word.
                case "english":
                    TiengAnh();
                    break;
                case "vietnamese":
                    TiengViet();
                    break;
                // The default branch makes an unrecognised or corrupted preference harmless. The
                // instance is still fully populated, in Vietnamese, so no field is left
                // unassigned.
                default:
                    TiengViet();
                    break;
            }
        }

        /// <summary>
        /// Eager initialization. The first access to any static member of the class runs the
        /// constructor and reads the preference. The language chosen at that point stays in effect
        /// until ResetNgonNgu replaces this reference.
        /// </summary>
        private static NgonNguFactory _ngonNgu = new NgonNguFactory();

        /// <summary>
        /// The shared object that every static accessor here goes through. Code that keeps the
        /// returned reference in its own field will keep showing the old language after a reset,
        /// because ResetNgonNgu swaps the reference and leaves the old object unchanged.
        /// </summary>
        public static NgonNguFactory Instance
        {
            get
            {
                // Builds a fresh instance only if the field is null. With the eager initializer
                // above, and ResetNgonNgu always assigning a new object, this branch never runs.
                if (_ngonNgu != null)
                {
                    return _ngonNgu;
                }
                _ngonNgu = new NgonNguFactory();
                return _ngonNgu;
            }
        }

        /// <summary>
        /// Fills every text field with Vietnamese values, and is also the fallback for any
        /// preference other than "english". Each array must keep the same length and the same
        /// meaning at each index as its counterpart in TiengAnh. Both methods write the same
        /// fields, so code that reads a fixed index works only if the slots line up in both
        /// languages.
        /// </summary>
        private void TiengViet()
        {
            // Currency label used for the in-game balance. TiengAnh assigns it first as well, and
            // there the later description text concatenates it.
            _currency = "Xu";
            _currencyReal = "VND";
            // Four titles, in the same positions as the four English titles assigned by TiengAnh.
            _myAd = new string[] { "Tiến Lên Miền Nam", "Phỏm - Tá lả", "Mậu binh - Binh xập xám", "Solitaire - Klondike" };
            // Two play modes, with index 0 as the coin-counted mode and index 1 as the score-only
            // mode. The first entry of _goiY explains the same two modes in that order.
            _kieuChoi = new string[] { "Tính Xu", "Tính Điểm" };
            // Two rule sets, in the same order that the second _goiY entry describes them.
            _luatChoi = new string[] { "Miền Nam", "Miền Bắc" };
            // Hand and result names, 37 entries. The English array also has 37, and the index
            // order is paired with it entry by entry (for example, index 0 pairs with "High Card"
            // and index 36 with "5-pair sequence").
            _typeHand = new string[]
            {
                "Mầu thầu",
                "Đôi",
                "Thú",
                "Xám chi",
                "Sảnh",
                "Thùng",
                "Cù lủ",
                "Tứ quý",
                "Thùng phá sảnh",
                "Rồng cuốn",
                "Sảnh rồng",
                "Đồng màu",
                "5 đôi 1 xám",
                "Lục phé bôn",
                "3 cái thùng",
                "3 cái sảnh",
                "Sập hộ",
                "Sập làng",
                "Xám chi đầu",
                "Cù lủ chi 2",
                "Tứ quý chi 2",
                "Thùng phá sảnh chi 2",
                "Sập 3 chi",
                "Thắng",
                "Thua",
                "Bắt sập",
                "Bắt sập làng",
                "Huề",
                "So chi",
                "Nhất",
                "Nhì",
                "Ba",
                "Bét",
                "Cóng",
                "Ăn trắng",
                "Đến bài",
                "5 đôi thông"
            };
            // Short transient messages, nine entries in both languages. The last one covers a
            // wrongly formed card selection, separate from the invalid-card message at index 3.
            _fadeText = new string[]
            {
                "Bạn phải chọn quân bài trước",
                "Bật chế độ tự động lật",
                "Tắt chế độ tự động lật",
                "Lá bài không hợp lệ",
                "Tên không được để trống",
                "Hãy chọn 1 ảnh đại diện",
                "Bạn phải đánh quân bài nhỏ nhất trước",
                "Vui lòng chọn bài đúng kiểu và phải lớn hơn lá bài hiện tại",
                "Kiểu bài không đúng định dạng, hãy chọn lại"
            };
            // Menu and dialog labels read by index. One entry holds a store address, the place
            // where a rating link is kept per language. A newline inside the first entry splits
            // the greeting over two lines on screen.
            _menuStart = new string[]
            {
                "Chào mừng!\nXin cho chúng tôi biết tên của bạn.",
                "Nhập tên tại đây...",
                "Tiếp",
                "*Lưu ý: Độ dài tên không quá 12 ký tự.",
                "Chọn ảnh đại diện",
                "Bắt đầu",
                "Đã có bản cập nhật",
                "Để sau",
                "Sòng Bài Liêng              Chào mừng Tết Kỷ Hợi",
                "Thêm Xu",
                "Xếp Hạng",
                "Cài đặt",
                "Bạn không đủ Chip để vào bàn chơi, hãy chọn lại mức cược nhỏ hơn hoặc kiếm thêm Chip để tiếp tục",
                "Xin chào",
                "Chao xìn",
                "Mình tên Lily, là nhân viên của Sòng Bài. Lily xin hướng dẫn sơ qua về cách chơi để bạn biết nhé.",
                "Chào mừng quay trở lại Sòng Bài!",
                "Âm thanh",
                "Giọng nói",
                "Language, đổi tên, đại diện",
                "Báo lỗi và góp ý",
                "Hạng của bạn",
                "Hạng thế giới",
                "Tính năng này yêu cầu kết nối mạng",
                "TẠO BÀN",
                "Cấp độ",
                "Mức cược",
                "Kiểu chơi",
                "Trên xuống",
                "Dưới lên",
                "Chơi",
                "Chia bài",
                "Xem Video",
                "Đổi Xu",
                "Chia hết 52 lá bài để được nhận lương",
                "Bạn được thưởng",
                "Tiếp tục",
                "Lại",
                "Thoát",
                "Bạn muốn thoát ván bài",
                "Bạn thật sự muốn thoát",
                "Nếu game xứng đáng, xin hãy đánh giá 5* cho chúng tôi!",
                "https://store.example/rate-vi",
                "Số người chơi",
                "3 Cào",
                "3 Tiên"
            };
            // In-game button and status labels, 24 entries in both languages. Some texts repeat at
            // different indexes (the auto-flip label at 11 and 20), so each index is still its own
            // slot and callers may read either one.
            _play = new string[]
            {
                "Đang xếp",
                "Xếp xong",
                "Binh lủng",
                "Vui lòng xếp lại",
                "đã thua sạch",
                "sẽ vào thay chân",
                "x2 số Xu thắng",
                "Miễn số Xu bị thua",
                "(Bỏ Qua bằng cách chạm vào người Cào Cào)",
                "Xếp lại",
                "Xong",
                "Tự động lật",
                "Chơi tiếp",
                "Lật bài",
                "Cho Qua",
                "Sắp xếp",
                "Tua nhanh",
                "Kết thúc",
                "Bạn không được phép cho qua",
                "Bỏ lượt",
                "Tự động lật",
                "Thành tích",
                "Điểm",
                "Bù"
            };
            // Notification board titles and messages, 28 entries per language. Entries 14 and 19
            // both read "Không", but they occupy different slots, which the English version fills
            // as "Cancel" and "No".
            _notiBoard = new string[]
            {
                "Chúc mừng",
                "Rất tiếc",
                "Bạn đã thăng lên trình độ",
                "Bạn đã bị giáng xuống trình độ",
                "Lần đầu gia nhập!\n Bạn được tặng",
                "Đang khởi tạo...",
                "Thất bại",
                "Xin hãy thử lại sau 1 phút nữa",
                "Cảnh báo",
                "Lỗi",
                "Video đã bị bỏ qua!\nBạn không được thưởng Xu",
                "Lỗi không xác định!\nKhông hiển thị được video",
                "Đã xem xong",
                "Thông báo",
                "Không",
                "Game sẽ được loading lại để đồng bộ tài khoản Google",
                "Đang đăng nhập...",
                "Tính năng đang hoàn thiện. Xin vui lòng chờ những phiên bản tiếp theo.",
                "Có",
                "Không",
                "Đánh giá",
                "Bạn cảm thấy game có vấn đề? Xin hãy cho chúng tôi biết.",
                "Thành công",
                "đã được Sòng Bài SolroDor phong tặng",
                "Nhờ thành tính",
                "Huân chương",
                "Yêu cầu",
                "Đã phong thưởng"
            };
            // Guide chat lines, 11 entries. The same rating request fills four consecutive slots.
            // Code that counts entries through GuideChatCount therefore sees 11, and a random pick
            // would land on that message four times as often as on any single other line.
            _guideChat = new string[]
            {
                "Mọi người đang chờ bạn. Hãy bắt đầu trận đấu ngay nào!",
                "Khi hết Xu bạn có thể 'Chia Bài' hoặc 'Xem Video' để kiếm thêm một ít. Nhưng 'Nạp Thẻ' sẽ cho bạn số Xu lớn hơn rất nhiều.",
                "Trong phiên bản sắp tới sẽ có thêm tính năng đánh bài qua mạng giữa những người chơi với nhau.",
                "Càng lên cấp cao, trình độ của người chơi sẽ càng tăng. Bạn hãy cẩn thận nhé!",
                "Nếu có lỗi xảy ra trong quá trình chơi. Bạn hãy vào 'Cài Đặt' rồi 'Báo lỗi' để chúng tôi xử lý.",
                "Hãy cập nhật phiên bản thường xuyên để trải nghiệm những tính năng thú vị mới nhé.",
                "Nếu game hay xin hãy đánh giá 5* cho chúng tôi trên cửa hàng. Chúc bạn chơi game vui vẻ!",
                "Nếu game hay xin hãy đánh giá 5* cho chúng tôi trên cửa hàng. Chúc bạn chơi game vui vẻ!",
                "Nếu game hay xin hãy đánh giá 5* cho chúng tôi trên cửa hàng. Chúc bạn chơi game vui vẻ!",
                "Nếu game hay xin hãy đánh giá 5* cho chúng tôi trên cửa hàng. Chúc bạn chơi game vui vẻ!",
                "Nếu không muốn nghe giọng nói, bạn có thể bật tắt âm giọng nói trong menu Cài Đặt"
            };
            // Two reaction lines. Their count is exposed through GuideChatSexCount, so adding an
            // entry here changes that property's value in both languages only if TiengAnh gains a
            // matching entry.
            _sexyLily = new string[]
            {
                "Đáng ghét quá :>",
                "Thật đáng ghét <3"
            };
            // Twelve level titles ordered from lowest to highest. A level number used as an index
            // must stay within 0 to 11.
            _level = new string[]
            {
                "Tập Chơi",
                "Nghiệp Dư",
                "Lão Làng",
                "Chuyên Nghiệp",
                "Cao Thủ",
                "Huyền Thoại",
                "Bạc bịp",
                "Vua Bạc Bịp",
                "Thần Bài",
                "Bài Tiên",
                "GODZ",
                "Mom Of GODZ"
            };
            // Pool of 81 Vietnamese display names, matching the 81 English names. NameCount
            // returns this length, so a random index in the range 0 to NameCount - 1 is always
            // valid whichever language is loaded.
            _names = new string[]
            {
                "Toàn",
                "Khoa",
                "Mai",
                "Thảo",
                "Ngọc",
                "Công",
                "Khánh",
                "Nguyên",
                "Huyền",
                "Bình",
                "Hạnh",
                "Lâm",
                "Đen",
                "Trâm",
                "Hà",
                "Dũng",
                "Hằng",
                "Chiến",
                "Hiền",
                "Trinh",
                "Ngân",
                "Nga",
                "Oanh",
                "Bảo",
                "Quân",
                "Duyên",
                "Minh",
                "Đồng",
                "Giang",
                "Hương",
                "Nguyệt",
                "Sỹ",
                "Hoàng",
                "Ðức",
                "Lan",
                "Khuê",
                "Trung",
                "Hường",
                "Kiệt",
                "Huy",
                "Hoa",
                "Toản",
                "Hưng",
                "Châu",
                "Liên",
                "Long",
                "Thủy",
                "My",
                "Nhi",
                "Vy",
                "Hiếu",
                "Tiến",
                "Dung",
                "Cường",
                "Lý Sỉn",
                "Dương",
                "Nhã",
                "Phú",
                "Quân",
                "Quốc",
                "Tuấn",
                "Đức",
                "Sơn",
                "Hòa",
                "Thanh",
                "Vinh",
                "Tài",
                "Ông Bụt",
                "Hùng",
                "Tuyết",
                "Quang",
                "Trí",
                "Vũ",
                "Nam",
                "Thắng",
                "Tùng",
                "Nhân",
                "Quyên",
                "Bờm",
                "Việt",
                "Billy Kidz"
            };
            // Thirty-three achievement titles, paired by index with _achievementsDescription. For
            // example, index 6 is the first of the seven tiers whose descriptions count 10, 20,
            // 50, 77, 100, 200 and 500.
            _achievements = new string[]
            {
                "Độc Cô Cầu Bại - Sơ Nhập Giang Hồ",
                "Độc Cô Cầu Bại - Tranh Đấu Quần Hùng",
                "Độc Cô Cầu Bại - Tung Hoành Thiên Hạ",
                "Độc Cô Cầu Bại - Vạn Vật Vi Nhất",
                "Độc Cô Cầu Bại - Vô Chiêu Thắng Hữu Chiêu",
                "Độc Cô Cầu Bại - Thiên Hạ Đệ Nhất",
                "Nhập Môn Chặt Heo",
                "Nuôi Heo Chuyên Nghiệp",
                "Trùm Tứ Quý",
                "Vua Heo Đỏ",
                "Siêu Nhân Chặt Heo",
                "Thánh Chặt Heo",
                "Đồ Tể",
                "Đánh Bài Vì Đam Mê",
                "Đen Như Quạ",
                "Đen Như Chó Mực",
                "Vua Heo Tộc",
                "Thanh Niên Cần Mẫn",
                "Nhà Kinh Doanh Tài Ba",
                "Làm Giàu Không Khó",
                "Tỷ Phú Đô La",
                "Tiền Nhiều Như Rác",
                "Độc Cô Cầu Thắng - Số Xui",
                "Độc Cô Cầu Thắng - Đen Hơn Quạ",
                "Độc Cô Cầu Thắng - Ngu Người",
                "Độc Cô Cầu Thắng - Hết Thuốc Chữa",
                "Trình Độ Cao",
                "Trăm Trận Trăm Thắng",
                "Bài Thủ Cao Tay",
                "Thiên Biến Vạn Hóa",
                "Cao Thủ Sòng Bạc",
                "Thách Thức Thần Thánh",
                "Không Thể Ngăn Cản"
            };
            // Descriptions aligned one-to-one with _achievements; both hold 33 entries. Inserting
            // or removing an entry in only one of the two arrays shifts every later title away
            // from its description.
            _achievementsDescription = new string[]
            {
                "Thành tích về nhất 3 ván liên tiếp",
                "Thành tích về nhất 5 ván liên tiếp",
                "Thành tích về nhất 10 ván liên tiếp",
                "Thành tích về nhất 20 ván liên tiếp",
                "Thành tích về nhất 30 ván liên tiếp",
                "Thành tích về nhất 50 ván liên tiếp",
                "Thành tích chặt đủ 10 con heo",
                "Thành tích chặt đủ 20 con heo",
                "Thành tích chặt đủ 50 con heo",
                "Thành tích chặt đủ 77 con heo",
                "Thành tích chặt đủ 100 con heo",
                "Thành tích chặt đủ 200 con heo",
                "Thành tích chặt đủ 500 con heo",
                "Chứng nhận thanh niên đam mê bài bạc. Chơi hơn 500 phút",
                "Thanh niên số nhọ, bị cóng 2 ván liên tiếp",
                "Về cóng 5 lần liên tiếp",
                "Chặt đủ 10 con heo đen",
                "Chơi 200 ván bài",
                "Nạp Thẻ hoặc thanh toán Visa 20K trở lên để được nhận Xu",
                "Đạt được 100 tỷ Xu",
                "Đạt được 22.000 tỷ Xu",
                "Đạt được 1000 tỷ Xu",
                "Số Xui: Thành tích về bét 3 ván liên tiếp",
                "Đen Hơn Quạ: Thành tích về bét 5 ván liên tiếp",
                "Ngu Người: Thành tích về bét 10 ván liên tiếp",
                "Hết Thuốc Chữa: Thành tích về bét 20 ván liên tiếp",
                "Về Nhất 10 Ván",
                "Về Nhất 100 Ván",
                "Về Nhất 20 Ván",
                "Về Nhất 1000 Ván",
                "Về Nhất 50 Ván",
                "Về Nhất 10,000 Ván",
                "Về Nhất 200 Ván"
            };
            // Six medal names. _medalRequires and _medalInfos are both six long, so index i across
            // the three arrays describes the same medal.
            _medalNames = new string[]
            {
                "Huân Chương Con Bạc Hạng Bét",
                "Huân Chương Con Bạc Hạng Ba",
                "Huân Chương Con Bạc Hạng Nhì",
                "Huân Chương Con Bạc Hạng Nhất",
                "Huân Chương Bắc Đẩu Bội Tinh Bạc",
                "Huân Chương Bắc Đẩu Bội Tinh Vàng"
            };
            // Requirement text for each medal, aligned with _medalNames. The first four are
            // balance thresholds and the last two combine play time with videos watched.
            _medalRequires = new string[]
            {
                "Đạt được hơn 100 tỷ Xu",
                "Đạt được hơn 1000 tỷ Xu",
                "Đạt được hơn 10000 tỷ Xu",
                "Đạt được hơn 100000 tỷ Xu",
                "Tổng thời gian chơi lớn hơn 24 giờ và xem hơn 500 video",
                "Tổng thời gian chơi lớn hơn 120 giờ và xem hơn 5000 video"
            };
            // Info text aligned with _medalNames. The first four entries are identical; only the
            // last two differ, matching the two higher medals.
            _medalInfos = new string[]
            {
                "là huân chương danh dự của Sòng Bài SolroDor. Dùng để tặng thưởng cho những người chơi có thành tích xuất sắc.",
                "là huân chương danh dự của Sòng Bài SolroDor. Dùng để tặng thưởng cho những người chơi có thành tích xuất sắc.",
                "là huân chương danh dự của Sòng Bài SolroDor. Dùng để tặng thưởng cho những người chơi có thành tích xuất sắc.",
                "là huân chương danh dự của Sòng Bài SolroDor. Dùng để tặng thưởng cho những người chơi có thành tích xuất sắc.",
                "là huân chương cao quý của Sòng Bài SolroDor. Dùng để tặng thưởng cho những người chơi kì cựu và có đóng góp to lớn cho Sòng Bài.",
                "là huân chương cao quý nhất của Sòng Bài SolroDor. Dùng để tặng thưởng cho những người chơi kì cựu và có đóng góp to lớn cho Sòng Bài."
            };
            // Fifteen entries in a fixed layout: indexes 0 to 7 are purchase status and error
            // messages, 8 to 13 are six price labels in local currency, and 14 is the bonus note.
            // TiengAnh keeps the same layout with dollar prices.
            _purchase = new string[]
            {
                "Tính năng thanh toán hiện không khả dụng",
                "Thanh toán đang chờ xử lý",
                "Sản phẩm không tồn tại",
                "Xác nhận đơn hàng thất bại, vui lòng thử lại sau",
                "Thanh toán đã được hủy bỏ",
                "Thanh toán gặp sự cố, vui lòng thử lại sau",
                "Giao dịch trùng lặp",
                "Lỗi không xác định",
                "10.000",
                "20.000",
                "50.000",
                "100.000",
                "200.000",
                "500.000",
                "*Bonus: Xóa sạch quảng cáo"
            };
            // Three number suffixes, in the same slots as the three English suffixes.
            _moneyShort = new string[] { "K", "Tr", "Tỷ" };
            // Two rich-text help pages that use Unity's <color> markup. Index 0 explains the two
            // modes in _kieuChoi and index 1 explains the two rule sets in _luatChoi. The long
            // runs of spaces before each heading serve as manual centering, so editing the text
            // may need them adjusted.
            _goiY = new string[]
            {
                "* Với kiểu chơi <color=#ffa500ff>Tính Xu</color> Sòng Bài sẽ dựa vào số Xu của bạn để xếp hạng bạn với những người chơi khác.\n* Với kiểu chơi <color=#ffa500ff>Tính Điểm</color> Sòng Bài sẽ không lưu số điểm của bạn. Kiểu chơi này rất thích hợp để cùng chơi với những người bạn thân mà không sợ rớt <color=#ffa500ff>Xếp Hạng</color>.",
                "Sòng bài xin giới thiệu luật chơi để các bạn tùy chỉnh cho phù hợp.\n                      <color=#ffa500ff>***Luật Miền Nam***</color>\nĐiểm của người chơi trong mỗi ván là số lẻ của tổng điểm ba lá bài. Ví dụ, tổng ba lá là 27 điểm thì được 7 điểm, 10 điểm thì được 0 điểm. Sau khi tính điểm và trình bài, ai có số điểm cao nhất là thắng ván đó. Nếu có từ hai người có số điểm cao nhất trở lên thì tính hòa.\n                      <color=#ffa500ff>***Luật Miền Bắc***</color>\nCách chơi ở Miền Bắc sẽ bỏ hết các lá: 10, J, Q, K. Giữ lại các lá từ 1-9. Điểm được tính là số lẻ của tổng điểm 3 lá. Ví dụ: Tổng 27 điểm thì được 7 điểm. \n* Đặc biệt: 20 điểm thì được tính là 10 điểm. 10 điểm là to nhất trong luật Miền Bắc.\n* Cách phân thắng thua khi đồng điểm:\n- Nếu bằng điểm sẽ tính đến chất của lá bài. To nhất là Rô, sau đó là Cơ, Tép và cuối cùng là Bích. 2 người chơi bằng điểm thì ai có chất to hơn người đó sẽ thắng.\n- Còn 1 luật nữa đó là Át Rô hay còn gọi là Át Cụ. Đây là lá bài có điểm ưu tiên cao nhất trong bộ bài và cách chơi 3 cây Miền Bắc.\nVí dụ: 10 có 9 Rô và 10 có Át Rô thì người thắng là người có Át Rô.\n                      <color=#ffa500ff>***Luật Phụ***</color>\n* Ba Cào: Người chơi sở hữu 3 lá có số nút bằng nhau. Nếu tính luật Ba Cào thì người chơi có 3 lá này sẽ thắng tất cả. Ví dụ: 3 con 4.\n* Ba Tiên: Người chơi sở hữu ba lá bài J, Q, K bất kỳ. Ba Tiên mạnh hơn 9 điểm nhưng nhỏ hơn Ba Cào. Luật chơi Miền Bắc sẽ không có Ba Tiên."
            };
        }

        /// <summary>
        /// Fills every field with English text, using the same array lengths and index order as
        /// TiengViet. Within this method the assignments are order-dependent, because the
        /// description array below builds strings from _currency, which must already be set.
        /// </summary>
        private void TiengAnh()
        {
            // Assigned first because the achievement descriptions below concatenate it. With the
            // value "Chip", entry 19 becomes "Have 100 Billion Chip".
            _currency = "Chip";
            // English uses no real-money label. This field is set to an empty string here, while
            // the Vietnamese path gives it a currency code.
            _currencyReal = string.Empty;
            // Four titles in the same slots as the Vietnamese ones.
            _myAd = new string[] { "Thirteen Card Poker", "Phom Poker", "Chinese Poker", "Solitaire - Klondike"};
            _kieuChoi = new string[] { "Chip", "Score" };
            _luatChoi = new string[] { "Southern Rule", "Northern Rule" };
            // Same 37 slots as the Vietnamese array. Several slots share one English word
            // ("Scooped" appears at indexes 16, 22 and 33), so the text alone cannot identify the
            // slot.
            _typeHand = new string[]
            {
                "High Card",
                "Pair",
                "Two Pairs",
                "Three of a Kind",
                "Straight",
                "Flush",
                "Full House",
                "Four of a Kind",
                "Straight Flush",
                "Grand Dragon",
                "Dragon",
                "Nice Flush",
                "5 pair 1 Three of a Kind",
                "Six pairs",
                "Three flushes",
                "Three straights",
                "Scooped",
                "Scooped all",
                "Three of a Kind in the Front",
                "Full House in the Middle",
                "Four of a Kind in the Middle",
                "Straight Flush in the Middle",
                "Scooped",
                "Win",
                "Lose",
                "Scoop",
                "Scoop all",
                "Equal",
                "Next",
                "1st",
                "2nd",
                "3rd",
                "4th",
                "Scooped",
                "Special",
                "Scooped all",
                "5-pair sequence"
            };
            // Nine entries aligned with the Vietnamese messages. Indexes 3 and 8 both read
            // "Invalid card".
            _fadeText = new string[]
            {
                "You must select card first",
                "Turn on auto flip",
                "Turn off auto flip",
                "Invalid card",
                "You must fill in nickname",
                "Please select avatar",
                "Please select your smallest card",
                "Please select valid and bigger card",
                "Invalid card"
            };
            // English menu labels, read by the same indexes as the Vietnamese array. The array
            // carries its own per-language store address in the same slot.
            _menuStart = new string[]
            {
                "Welcome!\nPlease fill in your nickname.",
                "Enter here...",
                "Next",
                "*Note: Maximum number of character is 12.",
                "Select avatar",
                "Start",
                "Update Available",
                "Later",
                "Triple Card Club            Happy new year 2018",
                "Earn Chip",
                "Leaderboard",
                "Setting",
                "You don't have enough Chip, earn more Chip to continue.",
                "Hello",
                "Hi",
                "I'm CaoCao, your guide for this casino. Let's go around the casino!",
                "Welcome back!",
                "Sound",
                "Voice",
                "Language, name, avatar",
                "Report Error",
                "My Rank",
                "Top Rank",
                "This feature require internet",
                "CREATE MATCH",
                "Level",
                "Bet",
                "Type",
                "Top Down",
                "Bottom Up",
                "Play",
                "Dealer",
                "Watch Video",
                "Purchase",
                "You must deal 52 cards to get",
                "You was rewarded",
                "Again",
                "Yes",
                "No",
                "Back to menu",
                "Exit game",
                "Do you like this game? Please give us 5* on the store.",
                "https://store.example/rate-en",
                "Number player",
                "Triple Card",
                "3-Fairies"
            };
            // English in-game labels, 24 entries at the same indexes as TiengViet. Index 23 is
            // "Zero", in the slot the Vietnamese array fills with "Bù".
            _play = new string[]
            {
                "Sorting",
                "Done",
                "Bad arrange",
                "Please rearrange",
                "failure",
                "was replaced",
                "Double Reward",
                "Cheat Zero",
                "(Tap on me to skip this)",
                "Re-sort",
                "Done",
                "Auto Flip",
                "New Match",
                "Next",
                "Pass",
                "Sort",
                "Fast forward",
                "End",
                "Can not pass",
                "Pass",
                "Auto Flip",
                "Achievements",
                "Point",
                "Zero"
            };
            // Twenty-eight English notification texts aligned with the Vietnamese array. The
            // newline in entry 4 splits the first-join message the same way as its Vietnamese
            // counterpart.
            _notiBoard = new string[]
            {
                "Congratulation",
                "Aww",
                "Level up to",
                "Level down to",
                "For the first time\nYou was rewarded",
                "Loading...",
                "Failed",
                "Please retry after 1 minute",
                "Alert",
                "Error",
                "Video was skipped",
                "Can't show video",
                "Watched",
                "Notification",
                "Cancel",
                "We must reloading scene to syncing Google Game Services",
                "Signing in and loading your progress...",
                "This feature isn't available on this platform. Please try again later!",
                "Yes",
                "No",
                "Rate us",
                "Would you like to send feedback?",
                "Complete",
                "was awarded medal of",
                "because of",
                "Medal",
                "Requirement",
                "Awarded"
            };
            // Eleven English guide lines with the same repeated rating message in slots 6 to 9.
            // GuideChatCount stays 11 in either language.
            _guideChat = new string[]
            {
                "Everyone is eagerly waiting for you. Let's start the game!",
                "When you run out of Chips you can either 'Deal the Cards' or 'Watch Video' to earn more.",
                "The next version will have the multiplayer feature.",
                "Higher level, the player's level will increase. Be careful!",
                "If there are errors during the game, go to 'Settings' and then 'Report Error' so we can handle it.",
                "Please update your version regularly to experience exciting new features.",
                "If like game, please rate 5* for us at the store. Wish you happy gaming!",
                "If like game, please rate 5* for us at the store. Wish you happy gaming!",
                "If like game, please rate 5* for us at the store. Wish you happy gaming!",
                "If like game, please rate 5* for us at the store. Wish you happy gaming!",
                "If you do not want to hear voices, you can mute the voice in the Settings menu."
            };
            // Two entries, keeping GuideChatSexCount at 2 in both languages.
            _sexyLily = new string[]
            {
                "I love it! :>",
                "So cute! <3"
            };
            // Twelve level titles in the same ascending order as the Vietnamese list.
            _level = new string[]
            {
                "Basic",
                "Beginner",
                "Intermediate",
                "Professional",
                "Expert",
                "Master",
                "Great Master",
                "King of the Gamblers",
                "Legend",
                "Gambling Fairy",
                "God of Gambling",
                "Mom of God"
            };
            // Eighty-one English display names, so NameCount is the same in both languages. Names
            // can repeat within the pool, so a random pick can return the same name twice even
            // when two different indexes are drawn.
            _names = new string[]
            {
                "Noah",
                "Liam",
                "Emma",
                "Olivia",
                "Ava",
                "William",
                "Mason",
                "James",
                "Sophia",
                "Benjamin",
                "Isabella",
                "Jacob",
                "Elijah",
                "Mia",
                "Charlotte",
                "Ethan",
                "Abigail",
                "Alexander",
                "Emily",
                "Harper",
                "Amelia",
                "Evelyn",
                "Elizabeth",
                "Oliver",
                "Daniel",
                "Sofia",
                "Lucas",
                "Matthew",
                "Madison",
                "Avery",
                "Ella",
                "Aiden",
                "Jackson",
                "Logan",
                "Scarlett",
                "Grace",
                "David",
                "Chloe",
                "Joseph",
                "Samuel",
                "Victoria",
                "Henry",
                "Owen",
                "Sebastian",
                "Riley",
                "Gabriel",
                "Aria",
                "Aubrey",
                "Zoey",
                "Penelope",
                "Carter",
                "Jayden",
                "Penelope",
                "John",
                "Luke",
                "Anthony",
                "Lillian",
                "Isaac",
                "Dylan",
                "Wyatt",
                "Andrew",
                "Joshua",
                "Christopher",
                "Grayson",
                "Jack",
                "Julian",
                "Ryan",
                "Jaxon",
                "Levi",
                "Skylar",
                "Nathan",
                "Caleb",
                "Hunter",
                "Christian",
                "Isaiah",
                "Thomas",
                "Aaron",
                "Allison",
                "Lincoln",
                "Charles",
                "Ali"
            };
            // Thirty-three English achievement titles, index-aligned with both
            // _achievementsDescription below and the Vietnamese titles.
            _achievements = new string[]
            {   "Loner Who Seeks Defeat - The first sword",
                "Loner Who Seeks Defeat - Challenging all the heroes",
                "Loner Who Seeks Defeat - Heaven unopposed",
                "Loner Who Seeks Defeat - Everything be my swords",
                "Loner Who Seeks Defeat - Unarmed swordplay",
                "Loner Who Seeks Defeat - The Sword Devil",
                "Beat down 'Two' card 10 times",
                "Beat down 'Two' card 20 times",
                "Beat down 'Two' card 50 times",
                "Beat down 'Two' card 77 times",
                "Beat down 'Two' card 100 times",
                "Beat down 'Two' card 200 times",
                "Beat down 'Two' card 500 times",
                "Poker lover",
                "Bad luck like cow",
                "Bad luck like dog",
                "King of 2 black",
                "Work hard play hard",
                "Bussiness man",
                "Richer no hard",
                "Billion $",
                "A lot of money",
                "Loser - Bad luck",
                "Loser - Like cow",
                "Loser - Stupid",
                "Loser - Dumb",
                "High skill",
                "One hundred win",
                "Gambler",
                "One thousand win",
                "Professional Player",
                "Challenge everyone",
                "Unmatched"
            };
            // Descriptions paired by index with _achievements. Entries 19 to 21 are built by
            // concatenation at the moment this array is created, so they capture _currency as it
            // was then. Later changes to _currency on this object would not update them.
            _achievementsDescription = new string[]
            {
                "Win 3 match continuous",
                "Win 5 match continuous",
                "Win 10 match continuous",
                "Win 20 match continuous",
                "Win 30 match continuous",
                "Win 50 match continuous",
                "Beat down 'Two' card 10 times",
                "Beat down 'Two' card 20 times",
                "Beat down 'Two' card 50 times",
                "Beat down 'Two' card 77 times",
                "Beat down 'Two' card 100 times",
                "Beat down 'Two' card 200 times",
                "Beat down 'Two' card 500 times",
                "Play over 500 minutes",
                "So sad! Scooped 2 match continuous",
                "So sad! Scooped 5 match continuous",
                "Beat down 'Two Black' card 10 times",
                "Play 200 match",
                "Purchase $0.99",
                "Have 100 Billion " + _currency,
                "Have 22.000 Billion " + _currency,
                "Have 1000 Billion " + _currency,
                "Lose 3 match continuous",
                "Lose 5 match continuous",
                "Lose 10 match continuous",
                "Lose 20 match continuous",
                "Win 10 match",
                "Win 100 match",
                "Win 20 match",
                "Win 1000 match",
                "Win 50 match",
                "Win 10.000 match",
                "Win 200 match"
            };
            // Six medal names aligned with _medalRequires and _medalInfos. Each string ends with a
            // trailing space, which is kept if callers join it with following text.
            _medalNames = new string[]
            {
                "The Gambler Order 4st class ",
                "The Gambler Order 3st class ",
                "The Gambler Order 2st class ",
                "The Gambler Order 1st class ",
                "Silver Legion of Honour ",
                "Golden Legion of Honour "
            };
            // Requirement text aligned with _medalNames, following the same order of four balance
            // tiers and then two time-and-video tiers.
            _medalRequires = new string[]
            {
                "Achieved more than 100 billion Chips",
                "Achieved more than 1000 billion Chips",
                "Achieved more than 10 trillion Chips",
                "Achieved more than 100 trillion Chips",
                "Has reached the total time playing over 24 hours and watched over 500 videos",
                "Has reached the total time playing over 120 hours and watched over 5000 videos"
            };
            // Info text aligned with _medalNames. Six entries, the first four identical as in the
            // Vietnamese list.
            _medalInfos = new string[]
            {
                "is the honor of SolroDor Casino. Used to reward players with excellent performance.",
                "is the honor of SolroDor Casino. Used to reward players with excellent performance.",
                "is the honor of SolroDor Casino. Used to reward players with excellent performance.",
                "is the honor of SolroDor Casino. Used to reward players with excellent performance.",
                "is the Nobel honor of SolroDor Casino. Used to reward the veteran players and made huge contributions to the Casino.",
                "is the highest honor of the SolroDor Casino. Used to reward the veteran players and make a great contribution to the Casino."
            };
            // Same 15-slot layout as the Vietnamese purchase array: eight status messages, six
            // price labels and one bonus note.
            _purchase = new string[]
            {
                "The system purchasing feature is unavailable",
                "A purchase was already in progress when a new purchase was requested",
                "The product is not available to purchase on the store",
                "Signature validation of the purchase's receipt failed",
                "The user opted to cancel rather than proceed with the purchase",
                "There was a problem with the payment",
                "A duplicate transaction error when the transaction has already been completed successfully",
                "A catch-all for unrecognized purchase problems",
                "$0.49",
                "$0.99",
                "$2.49",
                "$4.49",
                "$8.99",
                "$21.99",
                "*Bonus: Remove Ads"
            };
            // Three suffixes in the same slots as the Vietnamese ones.
            _moneyShort = new string[] { "K", "Mi", "Bi" };
            // English versions of the two help pages: index 0 for the modes and index 1 for the
            // rules. They use the same <color> markup and the same leading spaces for headings.
            _goiY = new string[]
            {
                "* In the <color=#ffa500ff>Chip</color> Mode. The casino will rely on your chips to rank you with other players.\n* In the <color=#ffa500ff>Score</color> Mode. The casino will not save your scores. This type of play is very suitable for you to play with your close friends without fear of losing rankings on the <color=#ffa500ff>Leader Board</color>.",
                "We are pleased to introduce the rules for you to customize accordingly.\n                      <color=#ffa500ff>***Southern Rules***</color>\nThe score of the player in each match is odd of the total of three cards. For example, a total of three cards is 27-points is 7-points, 10-points is counted as Zero.\nAfter scoring and submitting points, the highest score is the winner. In special cases, anyone holding all three cards, J, Q, K wins the match without scoring. If two or more people have the highest score, the result is a draw.\n                      <color=#ffa500ff>***Northern Rules***</color>\nThe Northern Rules play without the cards: 10, J, Q, K. Retain cards from 1 to 9.\nScores are calculated as the odd of the total of 3 cards. Example: 27 points total is 7-points.\n* Especially: 20 points are counted as 10 points. 10-points is the biggest in the Northern Rules.\n* How to select the win when the score is equal:\n- If the points are equal, the suit of the card is considered. There is an ordering of suits from high to low: diamonds, hearts, clubs, spades.\nIf two players have the same score, then the player with the larger card suit wins.\n- There is one more rule that is Ace of Diamond or also known as the Oldest Ace. This is the highest card in the deck and how to play 3 Cards in the Northern Rules.\nFor example, 10 points with 9 of Diamond and 10 with Ace of Diamond, the winner is the one with the Ace of Diamond.\n                      <color=#ffa500ff>***Another Rules***</color>\n* Triple: The player with 3 cards has the same score. If you count the three-point rule, the player with 3 cards wins. Example: 3 cards of Four.\n* 3-Fairies: The player has three cards, J, Q, K is bigger than 9 points but smaller than 3-Points (If combined with the three-point rule)."
            };
        }

        /// <summary>
        /// Call this after writing a new "language" value. It builds a whole new object, running
        /// the constructor's preference read and one full language method, and makes Instance
        /// return it from then on.
        /// </summary>
        public static void ResetNgonNgu()
        {
            // Replaces the shared reference in one assignment. The previous object is left intact
            // for any code still holding it.
            _ngonNgu = new NgonNguFactory();
        }

        /// <summary>
        /// Goes through Instance on every read, so the value follows the most recent reset; it is
        /// 11 in both languages.
        /// </summary>
        public static int GuideChatCount
        {
            get
            {
                // Read on each call and never cached, so the result matches whichever language
                // array is current.
                return Instance._guideChat.Length;
            }
        }

        /// <summary>
        /// Length of the two-entry reaction list, read fresh through Instance so it tracks resets.
        /// </summary>
        public static int GuideChatSexCount
        {
            get
            {
                return Instance._sexyLily.Length;
            }
        }

        /// <summary>
        /// Pool size for display names, 81 for either language. A caller choosing a name can draw
        /// an index from 0 up to this value minus one and index the current names array safely.
        /// </summary>
        public static int NameCount
        {
            get
            {
                return Instance._names.Length;
            }
        }
    }
}
