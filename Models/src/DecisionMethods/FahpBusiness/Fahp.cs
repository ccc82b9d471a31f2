using System;
using System.Collections.Generic;
using System.Linq;


namespace Models.DecisionMethods.FahpBusiness
{
    public class Fahp<T>
    {
        public Fahp()
        {
            Alternatives = new List<string>();
            Criteria = new List<string>();
            CriteriaWeights = new List<double>();
            Weights = new List<List<T>>();
            OverallPreference = new List<T>();
            Scores = new List<double>();
        }

        /// <summary>
        /// Criteria and weights must line up one-to-one.
        /// </summary>
        public Fahp(List<string> allternatives, List<string> criteria, List<double> criteriaWeights)
        {
            if (criteria.Count != criteriaWeights.Count)
                throw new Exception("Error : It2hfAhp => constructor : number of criteria and number of criteria weights does not match");
            this.Alternatives = allternatives;
            this.Criteria = criteria;
            this.CriteriaWeights = criteriaWeights;
            Weights = new List<List<T>>(Alternatives.Count);
            // One empty row per alternative, to be filled with one value per criterion.
            Alternatives.ForEach(current => Weights.Add(new List<T>(Criteria.Count)));
            OverallPreference = new List<T>(Alternatives.Count);
            Scores = new List<double>();
        }

        public List<string> Criteria { get; set; }
        public List<string> Alternatives { get; set; }
        public List<double> CriteriaWeights { get; set; }
        public List<List<T>> Weights { get; set; }
        /// <summary>
        /// Tính tổng hợp điểm các tiêu chuẩn đánh giá cho từng phương án
        /// </summary>
        public List<T> OverallPreference { get; set; }

        public void GetOverallPreference()
        {
            // Each row of Weights holds one alternative's values per criterion. Row order sets the
            // order of OverallPreference.
            OverallPreference.Clear();
            Weights.ForEach(current =>
            {
                //O.P[tmi] = sum[k=1;n]( Criterias[k].Weight (x) w[t,i])
                //chuyển OverallPreference về kiểu Type T
                var tmp = (T)typeof(T).GetMethod("GetWeightedAverage").Invoke(null, new object[] { CriteriaWeights, current });
                OverallPreference.Add(tmp);
            });
        }

        public List<double> Scores { get; set; }

        /// <summary>
        /// Scores follow the order of OverallPreference, one score per alternative.
        /// </summary>
        public void GetScores()
        {
            if (OverallPreference.Count == 0)
            {
                throw new Exception("Error : It2hfAhp => over all reference is not calculated yet");
            }
            Scores.Clear();
            OverallPreference.ForEach(current => Scores.Add((double)typeof(T).GetMethod("GetScore").Invoke(current, null)));
        }

        /// <summary>
        /// Chọn phương án tối ưu
        /// </summary>
        /// <returns>Phương án tối ưu</returns>
        public string GetBestAlternative()
        {
            double max = Scores.Max();
            // On ties, the first alternative with the maximum score wins. An empty Scores list
            // throws in Max.
            int index = Scores.FindIndex(current => current == max);
            return Alternatives[index];
        }

        public List<RankItem> GetRanking()
        {
            List<RankItem> rank = new List<RankItem>();
            for (int i = 0; i < Scores.Count; i++)
            {
                rank.Add(new RankItem
                {
                    Score = Scores[i],
                    Index = i
                });
            }

            // OrderByDescending is stable, so tied scores keep their original index order.
            rank = rank.OrderByDescending(current => current.Score).ToList();

            return rank;
        }
    }


    public class RankItem
    {
        public RankItem(){ }

        /// <summary>
        /// This is the position in Scores and Alternatives before sorting.
        /// </summary>
        public int Index { get; set; }
        public Double Score { get; set; }
    }

    public class AltenativeEvaluationByCriteriaItem
    {
        public AltenativeEvaluationByCriteriaItem() { }

        /// <summary>
        /// Danh sách weights theo tiêu chí mà k chuyên gia sử dụng
        /// </summary>
        public List<Models.FuzzyNumbers.It2hfn> CriteriaWeights { get; set; }
    }

}
