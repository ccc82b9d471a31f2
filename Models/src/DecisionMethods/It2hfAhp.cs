using Models.FuzzyNumbers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Models.DecisionMethods
{
    /// <summary>
    /// این مدل به استفاده از مجموعه های اعداد ازگشتی نوع دو فازی و با مجموعه های فازی نرمال می پردازد
    /// </summary>
    public class It2hfAhp
    {
        public It2hfAhp()
        {
            Alternatives = new List<string>();
            Criteria = new List<string>();
            CriteriaWeights = new List<double>();
            Weights = new List<List<It2hfn>>();
            OverallPreference = new List<It2hfn>();
            Scores = new List<double>();
        }
        public It2hfAhp(List<string> allternatives, List<string> criteria, List<double> criteriaWeights)
        {
            if (criteria.Count != criteriaWeights.Count)
                throw new Exception("Error : It2hfAhp => constructor : number of criteria and number of criteria weights does not match");

            Alternatives = allternatives;
            Criteria = criteria;
            CriteriaWeights = criteriaWeights;
            Weights = new List<List<It2hfn>>(Alternatives.Count);
            // One empty row per alternative, to be filled with one value per criterion.
            Alternatives.ForEach(current => Weights.Add(new List<It2hfn>(Criteria.Count)));
            OverallPreference = new List<It2hfn>(Alternatives.Count);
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
        public List<List<It2hfn>> Weights { get; set; }
        /// <summary>
        /// این ویژگی همان the performance score می باشد
        /// </summary>
        public List<It2hfn> OverallPreference { get; set; }
        /// <summary>
        /// محاسبه وزن و جمع وزنی برای برداشت
        /// </summary>
        public void GetOverallPreference()
        {
            // One row per alternative, with one hesitant value per criterion in CriteriaWeights
            // order.
            OverallPreference.Clear();
            Weights.ForEach(current =>
            {
                var overall = It2hfn.GetWeightedAverage(CriteriaWeights, current);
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
                throw new Exception("Error : It2hfAhp => over all reference is not calculated yet");
            }
            Scores.Clear();
            OverallPreference.ForEach(current =>
            {
                Scores.Add(current.GetScore());
            }
            );
        }
        /// <summary>
        /// بهترین گزینه و به عبارت دقیق تر نام بهترین گزینه را در مجموع گزینه ها به عنوان نتیجه باز خواهد گرداند
        /// </summary>
        /// <returns></returns>
        public string GetBestAlternative()
        {
            double maxValue = Scores.Max();
            // On ties the first alternative with the top score is returned.
            int maxIndex = Scores.FindIndex(current => current == maxValue);
            return Alternatives[maxIndex];
        }
        /// <summary>
        /// this property returns a list of pairs of score and the index of score i.e. <RankItem>
        /// </summary>
        /// <returns></returns>
        public List<RankItem> GetRanking()
        {
            List<RankItem> result = new List<RankItem>();

            for (int i = 0; i < Scores.Count; i++)
            {
                // Index is the alternative's position, kept so the order can be mapped back after
                // sorting.
                result.Add(new RankItem() { Score = Scores[i], Index = i });
            }

            // OrderByDescending is stable, so equal scores keep their original order.
            result = result.OrderByDescending(current => current.Score).ToList();

            return result;
        }
    }

    /// <summary>
    /// این مدل یک جفت اشتراک بندی بین نمره شاخص و اندیس نمره شاخص می باشد
    /// </summary>
    public class RankItem
    {
        public RankItem()
        {

        }
        public int Index { get; set; }
        public double Score { get; set; }
    }

    public class AltenativeEvaluationByCriteriaItem
    {
        public AltenativeEvaluationByCriteriaItem()
        {

        }
        public List<It2hfn> CriteriaWeights { get; set; }
    }
}
