using AsyncTcpFramework;
using Xunit;

namespace Tests
{
    public class TcpFramingTest
    {
        // The TCP client splits what it receives into messages at the end tag (job 29).
        [Fact]
        public void ResolveKeepsTheUnterminatedTail()
        {
            string raw = "a\r\nb\r\nc";
            string[] messages = new DatagramResolver("\r\n").Resolve(ref raw);
            Assert.Equal(new[] { "a\r\n", "b\r\n" }, messages);
            Assert.Equal("c", raw);
        }
    }
}
