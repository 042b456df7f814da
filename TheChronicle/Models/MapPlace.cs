/*
 * Mirrors a place-autocomplete JSON response for deserialization. GoogleMapPlace holds a status
 * and a list of predictions, each with a description, ids, types, and the substrings and terms
 * that matched. Property names are written exactly as the JSON keys.
 */
using System.Collections.Generic;

namespace TheChronicle.Models
{
    internal class MapPlace
    {
        public MapPlace() { }

        public class Prediction
        {
            public string description { get; set; }
            public string id { get; set; }
            public List<MatchedSubstring> matched_substrings { get; set; }
            public string place_id { get; set; }
            public string reference { get; set; }
            public List<Term> terms { get; set; }
            public List<string> types { get; set; }
        }

        /// <summary>
        /// offset and length mark a span inside the prediction's description.
        /// </summary>
        public class MatchedSubstring
        {
            public int length { get; set; }
            public int offset { get; set; }
        }

        public class Term
        {
            public int offset { get; set; }
            public string value { get; set; }
        }

        public class GoogleMapPlace
        {
            public List<Prediction> predictions { get; set; }
            public string status { get; set; }
        }
    }
}
