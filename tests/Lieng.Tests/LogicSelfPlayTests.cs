using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Lieng.Tests
{
    /// <summary>The Test scene plays its rounds among AI players and logs every seat's chips.</summary>
    public class LogicSelfPlayTests
    {
        // Test's defaults: 100 rounds, 8 seats, 100000 chips each, ante 100. Every seat acts until
        // the turn comes back to the last raiser; the best hand still in takes the pot, so the
        // chips at the table only lose a tie's split remainder.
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
            var betOverTheAnte = false;
            for (var round = 0; round < 100; round++)
            {
                var change = Enumerable.Range(0, 8).Select(p => chips[round, p] - before[p]).ToArray();
                Assert.InRange(change.Sum(), -7, 0);
                Assert.Contains(change, c => c > 0);
                betOverTheAnte |= change.Any(c => c < -100);
                before = Enumerable.Range(0, 8).Select(p => chips[round, p]).ToArray();
            }
            Assert.True(betOverTheAnte);
        }
    }
}
