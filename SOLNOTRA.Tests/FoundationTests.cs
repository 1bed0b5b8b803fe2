/*
 * Checks two readers of the server's JSON replies. One is a login reply turned into a PersonInfo
 * and copied into the shared Func.PersonInfo; the other is a pushed message read by
 * Func.OnMessageHandle, including JSON nested as a string inside standby1.
 */
using solnotra;
using Xunit;

namespace SOLNOTRA.Tests
{
    public class FoundationTests
    {
        [Fact]
        public void LoginReplyBecomesTheLoggedInPersonAndKeepsTheTypedPassword()
        {
            // Set before the copy, so the test can see that CopyPersonInfo leaves the typed
            // password in place; the reply carries none.
            Func.PersonInfo.password = "typed";
            var reply = new solnotra.DataType.PersonInfo("{\"state\":\"0\",\"info\":\"成功\",\"params\":{\"memId\":\"100010\",\"token\":\"tk\",\"phone\":\"+8613800000000\",\"name\":\"张三\",\"img\":\"a.jpg\",\"ppId\":\"900030643\"}}");
            Assert.Equal("0", reply.state);
            Func.CopyPersonInfo(reply);
            Assert.Equal("100010", Func.PersonInfo.memId);
            Assert.Equal("tk", Func.PersonInfo.token);
            Assert.Equal("+8613800000000", Func.PersonInfo.phone);
            Assert.Equal("typed", Func.PersonInfo.password);
            Assert.Equal("密码错误", new solnotra.DataType.PersonInfo("{\"state\":\"1\",\"info\":\"密码错误\"}").info);
        }

        [Fact]
        public void PushedMessageKeepsItsKindAndTheModuleItCameFrom()
        {
            string push = "{\"state\":\"0\",\"info\":\"\",\"params\":{\"msgs\":{\"msgId\":\"2026-12-13 10:00:00.000\",\"msgType\":\"2\",\"sender\":\"900030643\",\"recver\":\"100010\",\"content\":\"报警\",\"ndisturb\":-1,\"standby1Type\":\"8\",\"standby1\":\"{\\\"mId\\\":\\\"a26\\\",\\\"mName\\\":\\\"智能工业服务\\\",\\\"robotName\\\":\\\"告警机器人\\\"}\"}}}";
            Func.SendNewMessage message = null;
            // message starts null, and OnMessageHandle fills it through the ref parameter.
            Func.OnMessageHandle(push, ref message, null);
            Assert.Equal(2, message.msgType);
            Assert.Equal("8", message.Standby1Type);
            // mokuaiid and robotname come from the JSON kept escaped inside standby1, so that
            // string is parsed a second time.
            Assert.Equal("a26", message.mokuaiid);
            Assert.Equal("告警机器人", message.robotname);
            Assert.Equal("-1", message.ndisturb);
        }
    }
}
