// Stands in for the SOLNOTRA server's company robot: menus and questions come from the company's
// "robot" entry in the data file; a question is answered by the stored question that shares most
// characters with it.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace SolnotraServer
{
    public static class Robot
    {
        public static JObject Match(JObject company, string text)
        {
            var questions = company["robot"]?["questions"] as JArray;
            if (questions == null || string.IsNullOrEmpty(text)) return null;
            JObject best = null;
            int bestScore = 0;
            foreach (JObject q in questions)
            {
                string question = Store.S(q, "question");
                int score = question == text ? int.MaxValue : question.Distinct().Count(ch => text.IndexOf(ch) >= 0);
                if (score > bestScore)
                {
                    bestScore = score;
                    best = q;
                }
            }
            return bestScore >= 2 ? best : null;
        }

        // The client cuts the "[...]" part out of an answer before it shows it.
        public static string AnswerText(JObject q)
        {
            return "[" + Store.S(q, "question") + "]" + Store.S(q, "answer");
        }
    }
}
