using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Lieng.Tests
{
    /// <summary>J15: the Test scene plays its rounds among AI players and logs every seat's chips.</summary>
    public class LogicSelfPlayTests
    {
        // Test's defaults: 100 rounds, 8 seats, 100000 chips each, ante 100. Enviroment starts
        // every round with the turn already at the last bettor, so a round is the ante and the
        // showdown: one seat takes the 800 pot (+700), every other seat is down 100.
        [Fact]
        public void AiSelfPlayLogsEveryRoundsChips()
        {
            using var world = new TestWorld();
            var log = new StringWriter();
            var stderr = Console.Error;
            Console.SetError(log);
            try
            {
                Example.Scenes.RegisterAll();
                Host.Start(Example.Scenes.Test);
                Assert.True(Host.RunUntil(() => log.ToString().Contains("99. Xong!"), 60f));
            }
            finally
            {
                Console.SetError(stderr);
            }

            var chips = new long[100, 8];
            var seen = 0;
            foreach (Match m in Regex.Matches(log.ToString(), @"(\d+)\. So xu nguoi choi: (\d+) la: (-?\d+)"))
            {
                chips[int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value)] = long.Parse(m.Groups[3].Value);
                seen++;
            }
            Assert.Equal(800, seen);

            var before = Enumerable.Repeat(100_000L, 8).ToArray();
            for (var round = 0; round < 100; round++)
            {
                var change = Enumerable.Range(0, 8).Select(p => chips[round, p] - before[p]).ToArray();
                Assert.Equal(1, change.Count(c => c == 700));
                Assert.Equal(7, change.Count(c => c == -100));
                before = Enumerable.Range(0, 8).Select(p => chips[round, p]).ToArray();
            }
            Assert.Equal(800_000L, before.Sum());
        }
    }
}
