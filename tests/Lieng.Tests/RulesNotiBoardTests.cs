using Xunit;

namespace Lieng.Tests
{
    public class RulesNotiBoardTests
    {
        /// <summary>
        /// A notice opened while another shows is a copy: both stay readable, and its OK closes
        /// only the copy, running its own action; the board itself is reused after.
        /// </summary>
        [Fact]
        public void ASecondNoticeWhileOneShowsIsACopyThatClosesAlone()
        {
            using var s = new Session();
            var secondDone = 0;
            NotiBoard.Instance.OpenNoti("first", "OK");
            NotiBoard.Instance.OpenNoti("second", "OK", () => secondDone++);
            s.Do("wait 0");
            Assert.Contains("\"first\"", s.Show());
            Assert.Contains("BoardNoti(Clone)/Message: \"second\"", s.Show());

            s.Do("click ButtonOk 2");
            Assert.Equal(1, secondDone);
            Assert.DoesNotContain("\"second\"", s.Show());
            Assert.Contains("NotiBoard/BoardNoti/Message: \"first\"", s.Show());

            s.Do("click ButtonOk");
            Assert.DoesNotContain("\"first\"", s.Show());
            NotiBoard.Instance.OpenNoti("third", "OK");
            s.Do("wait 0");
            Assert.Contains("NotiBoard/BoardNoti/Message: \"third\"", s.Show());
            Assert.Equal(1, secondDone);
        }
    }
}
