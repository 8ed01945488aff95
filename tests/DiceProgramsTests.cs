/*
 * Runs the dice-game programs as separate processes through ProgramRun and checks the lines they
 * print. It also makes one in-process check of MASTask1's server agent. Said matches a whole
 * "[gamer]: text" line, and TenDraws spots a pair whose game ended in draws. Each WaitFor
 * predicate waits until every game shows a verdict or ten draws. WaitFor gives up after a minute,
 * and the assertions then fail on the partial output.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class DiceProgramsTests
{
    private static bool Said(List<string> lines, string gamer, string pattern)
    {
        // Gamer and pattern go into the regex unescaped. The parentheses make an alternation such
        // as "winner|loser" cover the whole rest of the line after "]: ".
        return lines.Exists(line => Regex.IsMatch(line, "^\\[" + gamer + "\\]: (" + pattern + ")$"));
    }

    // A game ends with a winner and a loser, or after its tenth draw in a row.
    private static bool TenDraws(List<string> lines, int first)
    {
        // Only the pair's first gamer is counted, so callers pass that gamer's number.
        return lines.Count(line => line == "[Gamer" + first + "]: draw") >= 10;
    }

    [Fact]
    public void MASTask1DuelEndsWithTheHigherScorerWinning()
    {
        using (ProgramRun run = new ProgramRun("002_MASTask1", "MASTask1"))
        {
            List<string> lines = run.WaitFor(l => l.Exists(x => x.Contains("winner")) && l.Exists(x => x.Contains("loser")));
            Assert.Contains("SERVER: <Gamer1's participation is approved>", lines);
            Assert.Contains("SERVER: <Gamer2's participation is approved>", lines);
            Assert.Contains("Gamer1: <I've already thown the dices>", lines);
            Assert.Contains("Gamer2: <I've already thown the dices>", lines);
            List<string> points = lines.FindAll(x => x.StartsWith("SERVER: <Gamer") && x.Contains(" have "));
            // Each round prints both gamers' points, and the rounds are the draws plus the
            // deciding one. For example, two draws mean three rounds and six points lines.
            Assert.Equal(2 * (lines.Count(x => x == "SERVER: <Draw. Next attempt.>") + 1), points.Count);

            string winner = lines.Find(x => x.EndsWith(": <I'm the winner. Terminating.>")).Split(':')[0];
            string loser = lines.Find(x => x.EndsWith(": <I'm a loser. Terminating.>")).Split(':')[0];
            // Uses the last round's line. In "SERVER: <Gamer1 have 9>" the fourth space-separated
            // token is "9>", which is trimmed to 9.
            int Points(string gamer) => int.Parse(points.FindLast(x => x.StartsWith("SERVER: <" + gamer + " ")).Split(' ')[3].TrimEnd('>'));
            Assert.NotEqual(winner, loser);
            Assert.True(Points(winner) > Points(loser));
        }
    }

    [Fact]
    public void MASTask1ServerApprovesTheFirstGamerAsWellAsTheSecond()
    {
        // The program's assembly is loaded first, so that the server class can be found when the
        // agent is created from its type name.
        System.Reflection.Assembly.LoadFrom(ProgramRun.Dll("002_MASTask1", "MASTask1"));
        jade.wrapper.AgentContainer container = PlatformTests.Container();
        container.createNewAgent("BoneServer", "MASTask1.BoneServer", null).start();
        Probe gamer = Probe.Start(container, "Gamer1");
        jade.lang.acl.ACLMessage request = new jade.lang.acl.ACLMessage(jade.lang.acl.ACLMessage.INFORM);
        request.setContent("Participation request");
        request.addReceiver(new jade.core.AID("BoneServer", false));
        gamer.send(request);
        jade.lang.acl.ACLMessage answer = null;
        // Polls up to 100 times, 50 ms apart. On timeout answer stays null, and the ?. turns that
        // into a failed comparison rather than an exception.
        for (int i = 0; i < 100 && (answer = gamer.receive()) == null; i++)
            System.Threading.Thread.Sleep(50);
        Assert.Equal("Approved", answer?.getContent());
        container.kill();
    }

    [Fact]
    public void MASTask2PairsGamersAsTheyRegisterAndTheyPlayUntilCtrlC()
    {
        using (ProgramRun run = new ProgramRun("003_MASTask2", "MASTask2"))
        {
            // Gamers 0 to 7 form pairs, and i - i % 2 maps each gamer to its pair's first gamer;
            // for example, Gamer5 maps to Gamer4.
            List<string> lines = run.WaitFor(l => Enumerable.Range(0, 8).All(i => Said(l, "Gamer" + i, "winner|loser") || TenDraws(l, i - i % 2)));
            // "[BoneServer]: Gamer3 has 8points" splits into four tokens, and the fourth,
            // "8points", gives 8.
            int Points(int gamer) => int.Parse(lines.FindLast(x => x.StartsWith("[BoneServer]: Gamer" + gamer + " has ")).Split(' ')[3].Replace("points", ""));
            for (int i = 0; i < 8; i += 2)
            {
                Assert.Contains("[BoneServer]: Gamer" + i + " and Gamer" + (i + 1) + " are paired in game", lines);
                Assert.True(Said(lines, "Gamer" + i, "paired with Gamer" + (i + 1)));
                Assert.True(Said(lines, "Gamer" + (i + 1), "paired with Gamer" + i));
                Assert.True(Said(lines, "BoneServer", "Gamer(" + i + "|" + (i + 1) + ") has \\d+points"));
                // Each gamer's verdict follows the points of the last round, whichever gamer's throw came first.
                Assert.True(TenDraws(lines, i) || Said(lines, "Gamer" + i, Points(i) > Points(i + 1) ? "winner" : "loser")
                    && Said(lines, "Gamer" + (i + 1), Points(i) > Points(i + 1) ? "loser" : "winner"));
            }
            Assert.True(Said(lines, "BoneServer", "Gamer\\d has ([5-9]|1[0-2])points")); // two dice of six sides, not of two
            // Gamer8, the ninth gamer, has no partner and must stay waiting without ever being
            // paired.
            Assert.True(Said(lines, "Gamer8", "waiting state"));
            Assert.DoesNotContain(lines, x => x.Contains("Gamer8 are paired") || x.StartsWith("[Gamer8]: paired"));
            // Interrupt sends SIGINT and passes only if the program exits within ten seconds.
            Assert.True(run.Interrupt());
        }
    }

    [Fact]
    public void ParallelTournamentPlaysBothGamesOnceTwoPairsAreFormed()
    {
        using (ProgramRun run = new ProgramRun("004_part", "MASTask2Parallel"))
        {
            // Here gamers 1 to 4 pair as (1,2) and (3,4), and i - 1 + i % 2 maps Gamer2 to 1 and
            // Gamer3 to 3.
            List<string> lines = run.WaitFor(l => Enumerable.Range(1, 4).All(i => Said(l, "Gamer" + i, "winner|loser") || TenDraws(l, i - 1 + i % 2)));
            int secondPair = lines.IndexOf("[BoneServer]: Gamer3 and Gamer4 are paired in game");
            Assert.True(lines.IndexOf("[BoneServer]: Gamer1 and Gamer2 are paired in game") >= 0 && secondPair > 0);
            // No points line may come before the second pair is formed, so neither game starts
            // until both pairs exist.
            Assert.True(lines.FindIndex(x => x.Contains("points")) > secondPair);
            for (int i = 1; i <= 4; i += 2)
            {
                Assert.True(Said(lines, "BoneServer", "Gamer" + i + " has \\d+points"));
                Assert.True(Said(lines, "BoneServer", "Gamer" + (i + 1) + " has \\d+points"));
                // The XOR demands exactly one winner in each pair unless the game ended in ten
                // draws.
                Assert.True(TenDraws(lines, i) || Said(lines, "Gamer" + i, "winner") ^ Said(lines, "Gamer" + (i + 1), "winner"));
                Assert.True(TenDraws(lines, i) || Said(lines, "Gamer" + i, "loser") ^ Said(lines, "Gamer" + (i + 1), "loser"));
            }
            Assert.True(Said(lines, "BoneServer", "Gamer\\d has ([4-9]|1[0-2])points")); // two dice of six sides, not of one and of two
            Assert.False(Said(lines, "Gamer5", "paired with.*"));
        }
    }
}
