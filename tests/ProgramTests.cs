/*
 * Drives Program.Run through a scripted session: a failed login, then admin's login, add, select,
 * edit and two deletes. The second delete comes after the first delete's reload has cleared the
 * selection, so the output must end with the request to select a record.
 */
using System.IO;
using Xunit;

namespace PasswordManager.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void ScriptedSessionRunsEveryJob()
        {
            var output = new StringWriter();
            Program.Run(new StringReader("admin wrong\nadmin admin\nadd c1 site pw http://s\nselect c1\nedit c1 site2 pw2 http://s2 note\ndelete\ndelete\nexit\n"), output);

            string text = output.ToString();
            Assert.Contains("用户名或密码错误", text);
            Assert.Contains("c1\tsite\tpw\thttp://s\t\n", text.ReplaceLineEndings("\n"));
            Assert.Contains("已选中：c1", text);
            Assert.Contains("c1\tsite2\tpw2\thttp://s2\tnote", text);
            string lastList = text.Substring(text.LastIndexOf("编号\t"));
            Assert.DoesNotContain("c1", lastList);
            Assert.EndsWith("请先选择记录", lastList.TrimEnd());
        }
    }
}
