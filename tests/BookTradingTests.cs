/*
 * Runs the BookTrading program and waits until each buyer has printed at least three quoted lines.
 * After waiting one second more it reads the output. It then checks that each buyer heard from
 * both sellers and, in each round, took the lower of the two quotes. It also checks that the
 * buyer's verdict matches whether its money covered that price.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

public class BookTradingTests
{
    [Fact]
    public void BuyersTakeTheLowerQuoteAndBuyOnlyWhatTheyCanAfford()
    {
        using (ProgramRun run = new ProgramRun("001_part", "BookTrading"))
        {
            run.WaitFor(l => l.Count(x => x.StartsWith("[Buyer1]: \"")) >= 3 && l.Count(x => x.StartsWith("[Buyer2]: \"")) >= 3);
            Thread.Sleep(1000);
            List<string> lines = run.WaitFor(l => true);

            // Keys join seller and buyer, e.g. "Seller1Buyer2". Each price line goes to the last
            // buyer whose request that seller logged, so the lists stay in round order.
            Dictionary<string, List<int>> quotes = new Dictionary<string, List<int>>();
            foreach (string seller in new[] { "Seller1", "Seller2" })
            {
                string asker = null;
                foreach (Match m in lines.Select(x => Regex.Match(x, "^\\[" + seller + "\\] (got request from (Buyer\\d)|my price is (\\d+)\\$)$")).Where(m => m.Success))
                    if (m.Groups[2].Success)
                        asker = m.Groups[2].Value;
                    else
                        (quotes.TryGetValue(seller + asker, out List<int> q) ? q : quotes[seller + asker] = new List<int>()).Add(int.Parse(m.Groups[3].Value));
            }

            foreach (string buyer in new[] { "Buyer1", "Buyer2" })
            {
                Assert.Contains("[" + buyer + "]: \t\tSeller1", lines);
                Assert.Contains("[" + buyer + "]: \t\tSeller2", lines);
                List<Match> chosen = lines.Select(x => Regex.Match(x, "^\\[" + buyer + "\\]: has chosen price (\\d+)\\$ from (Seller\\d)$")).Where(m => m.Success).ToList();
                List<Match> verdicts = lines.Select(x => Regex.Match(x, "^\\[" + buyer + "\\]: \"(\\+\\+\\+|---)\"I have (only )?(\\d+)\\$")).Where(m => m.Success).ToList();
                // Between three and five rounds per buyer, each with one choice, one verdict and
                // one quote from each seller.
                Assert.InRange(chosen.Count, 3, 5);
                Assert.Equal(chosen.Count, verdicts.Count);
                Assert.Equal(chosen.Count, quotes["Seller1" + buyer].Count);
                Assert.Equal(chosen.Count, quotes["Seller2" + buyer].Count);
                for (int j = 0; j < chosen.Count; j++)
                {
                    int price = int.Parse(chosen[j].Groups[1].Value), money = int.Parse(verdicts[j].Groups[3].Value);
                    Assert.Equal(price, quotes[chosen[j].Groups[2].Value + buyer][j]);
                    // Quotes of 30 from Seller1 and 25 from Seller2 mean the chosen price is 25,
                    // and that 25 must be the quote of the seller named in the line.
                    Assert.Equal(price, System.Math.Min(quotes["Seller1" + buyer][j], quotes["Seller2" + buyer][j]));
                    // "+++" appears exactly when the money covers the price; money 20 against a
                    // price of 25 must give "---".
                    Assert.Equal(money >= price, verdicts[j].Groups[1].Value == "+++");
                }
            }
        }
    }
}
