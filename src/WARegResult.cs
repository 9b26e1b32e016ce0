/*
 * Wraps a registration response body and extracts single string values from it by key with a
 * regular expression.
 */
using System;
using System.Text.RegularExpressions;

namespace Wassapp
{
    public class WARegResult
    {
        private string Data;

        public WARegResult(string data)
        {
            this.Data = data;
        }

        public string GetKey(String key)
        {
            // Captures the first value quoted after the key; returns null when the key is absent.
            Match m = Regex.Match(this.Data, "\"" + key + "\":\"(.+?)\"");
            if (!m.Success) {
                return null;
            }

            return m.Groups[1].Value;
        }
    }
}
