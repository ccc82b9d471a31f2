using Models.FuzzyNumbers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Models.DecisionMethods
{
    public class Topsis
    {
        public Topsis()
        {
            Alternatives = new List<string>();
            Criteria = new List<string>();
            CriteriaWeights = new List<double>();
            Weights = new List<List<double>>();
            OverallPreference = new List<double>();
            Scores = new List<double>();
        }
        public Topsis(List<string> allternatives, List<string> criteria, List<double> criteriaWeights)
        {
            if (criteria.Count != criteriaWeights.Count)
                throw new Exception("Error : TOPSIS => constructor : number of criteria and number of criteria weights does not match");

            Alternatives = allternatives;
            Criteria = criteria;
            CriteriaWeights = criteriaWeights;
            Weights = new List<List<double>>(Alternatives.Count);
            // One empty row per alternative, to be filled with one value per criterion.
            Alternatives.ForEach(current => Weights.Add(new List<double>(Criteria.Count)));
            OverallPreference = new List<double>(Alternatives.Count);
            Scores = new List<double>();
        }
        public List<string> Criteria { get; set; }
        /// <summary>
        /// اگر بخواهیم مثالمان تعمیم پذیر باشد فقط کافی ست در کد نیازی نیست تعدادی را ثابت نگه داریم و کافی ست تعداد اقلام را در بردار و یا عملگر، در صورت نیاز، را تعمیم دهیم که در این صورت کد ما حتی برای لیست های طولی تر از رویه ی عادی هم جواب خواهند داشت.
        /// </summary>
        public List<string> Alternatives { get; set; }
        public List<double> CriteriaWeights { get; set; }
        /// <summary>
        /// برداشت های مناسب به وزن هر معیار در قالب لیست و برای هر گزینه 
        /// </summary>
        public List<List<double>> Weights { get; set; }
        /// <summary>
        /// این ویژگی همان the performance score می باشد
        /// </summary>
        public List<double> OverallPreference { get; set; }
        /// <summary>
        /// محاسبه وزن و جمع وزنی برای برداشت
        /// </summary>
        public void GetOverallPreference()
        {
            OverallPreference.Clear();
            Weights.ForEach(current =>
            {
                var overall = GetWeightedAverage(CriteriaWeights, current);
                OverallPreference.Add(overall);
            }
            );
        }
        /// <summary>
        /// list of score values
        /// </summary>
        public List<double> Scores { get; set; }
        /// <summary>
        /// با استفاده از برداشت، نمره یا امتیازهای گزینه ها محاسبه می شوند
        /// </summary>
        public void GetScores()
        {
            if (OverallPreference.Count == 0)
            {
                throw new Exception("Error : TOPSIS => over all reference is not calculated yet");
            }
            Scores.Clear();
            OverallPreference.ForEach(current =>
            {
                // Scores are the crisp weighted averages themselves.
                Scores.Add(current);
            }
            );
        }

        public string GetBestAlternative()
        {
            double maxValue = Scores.Max();
            int maxIndex = Scores.FindIndex(current => current == maxValue);
            return Alternatives[maxIndex];
        }

        public List<RankItem> GetRanking()
        {
            List<RankItem> result = new List<RankItem>();

            for (int i = 0; i < Scores.Count; i++)
            {
                result.Add(new RankItem() { Score = Scores[i], Index = i });
            }

            result = result.OrderByDescending(current => current.Score).ToList();

            return result;
        }

        /// <summary>
        /// Weights must be non-negative, sum to 1 within 1e-9, and match values in length.
        /// </summary>
        public double GetWeightedAverage(List<double> w, List<double> values)
        {
            w.ForEach(current => { if (current < 0) { throw new Exception("Error: values => for Calculate Weighted Average, All of W vector element must be >=0 "); } });

            if (Math.Abs(w.Sum() - 1) > 1e-9)
                throw new Exception("Error: value => for Calculate Weighted Average W vector must be 1 bu it is " + w.Sum() + " Now");
            if (w.Count != values.Count)
                throw new Exception("Error: value => for Calculate Weighted Average W vector count (it is " + w.Count() + ") and Membership degrees count  (it is " + values.Count() + ") must be equal");

            // Works on a copy, so the caller's row in Weights keeps its values.
            values = new List<double>(values);
            for (int i = 0; i < w.Count; i++)
            {
                values[i] = w[i] * values[i];
            }
            Double result = values.Sum();

            return result;
        }
    }
}
