// Stands in for the host's card store of the person being edited (PersonExtentions.ICardManager): prints each card
// added ("addcard FORMAT CODE") and answers with the "cards" command's ANSWERs in turn ("ok" or a CardOperationErrors
// name), the last one for every later card; success when none are given.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PersonExtentions;

namespace PluginHost
{
    public class CardManager : ICardManager
    {
        private readonly TextWriter _out;
        private readonly List<string> _answers;
        private int _calls;

        public CardManager(TextWriter output, IEnumerable<string> answers) { _out = output; _answers = answers.ToList(); }

        public CardOperationResult AddCard(string format, string code)
        {
            _out.WriteLine("addcard " + format + " " + code);
            string answer = _answers.Count == 0 ? "ok" : _answers[Math.Min(_calls++, _answers.Count - 1)];
            return answer == "ok" ? new CardOperationResult { IsSuccess = true }
                : new CardOperationResult { Error = (CardOperationErrors)Enum.Parse(typeof(CardOperationErrors), answer) };
        }
    }
}
