/*
 * Fills a newly created database with linked sample rows for a decision-making model. It adds five
 * algorithm types, then one fully described Mpm with nine criterium items and two results, then
 * five bare Mpm rows. Next come four factor groups built from the criterium items, a full set of
 * group-to-group dependency items, and per-group comparison rows against factor items of the other
 * groups. Each stage is saved before the next one reads database-generated Ids back, either by
 * name or through oMpm.Id. Because of this, the order of the blocks and their SaveChanges calls
 * cannot be rearranged freely.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Policy;

namespace Models
{
    /// <summary>
    /// Deriving from DropCreateDatabaseIfModelChanges makes Entity Framework drop and recreate the
    /// database whenever the model no longer matches it, and then call Seed. Every row created here
    /// is therefore thrown away and rebuilt after each model change.
    /// </summary>
    public class DatabaseContextInitializer : DropCreateDatabaseIfModelChanges<DatabaseContext>
    {
        /// <summary>
        /// Runs once on the new, empty database. Later steps find earlier rows with
        /// Where(...).FirstOrDefault().Id, either by name string or by a Data substring. Renaming a
        /// seeded value in one place but not in its lookup makes FirstOrDefault return null, and
        /// reading Id then throws, which stops the rest of the seed.
        /// </summary>
        protected override void Seed(DatabaseContext context)
        {
            // Every entity in this method is stamped with DateTime.Now at the moment its
            // initializer runs, so timestamps differ slightly from row to row. They are not one
            // shared creation time.
            List<AlgorithmType> algorithmTypes = new List<AlgorithmType>
            {
                new AlgorithmType{ IsActive =true, CreationDate= DateTime.Now, LastModifiedDate =  DateTime.Now,IsDeleted = false,Name="Analytic Heirachy Process"},
                new AlgorithmType{ IsActive =true, CreationDate= DateTime.Now, LastModifiedDate =  DateTime.Now,IsDeleted = false,Name="Analytic Network Process"},
                new AlgorithmType{ IsActive =true, CreationDate= DateTime.Now, LastModifiedDate =  DateTime.Now,IsDeleted = false,Name="Fuzzy Analytic Heirachy Process"},
                new AlgorithmType{ IsActive =true, CreationDate= DateTime.Now, LastModifiedDate =  DateTime.Now,IsDeleted = false,Name="Type-1 Fuzzy Hybrid"},
                new AlgorithmType{ IsActive =true, CreationDate= DateTime.Now, LastModifiedDate =  DateTime.Now,IsDeleted = false,Name="Interval Type-2 Hesistant Fuzzy Hybrid"}
            };
            // Add only marks the rows as added in the context. They get no database Id until
            // SaveChanges runs.
            algorithmTypes.ForEach(current => { context.AlgorithmTypes.Add(current); });
            // This save must come before the two lookups below, because those queries go to the
            // database and would not see rows that exist only in the context.
            context.SaveChanges();

            // The name string must match the seeded row above character for character, including
            // its spelling. If it does not, FirstOrDefault returns null and reading Id throws,
            // which aborts the whole seed. This variable holds the Id of the "Type-1 Fuzzy Hybrid"
            // row, the triangular result's algorithm below.
            var algorithmtypeT1F = context.AlgorithmTypes.Where(current => String.Equals(current.Name,"Type-1 Fuzzy Hybrid")).FirstOrDefault().Id;
            // This variable holds the Id of the "Interval Type-2 Hesistant Fuzzy Hybrid" row. It is
            // the second result's algorithm below.
            var algorithmtypeIT2F = context.AlgorithmTypes.Where(current => String.Equals(current.Name, "Interval Type-2 Hesistant Fuzzy Hybrid")).FirstOrDefault().Id;

            // The single Mpm that carries all detailed data. Its CriteriumItems and Results are
            // added together with it as one object graph when it is added to the context. Its
            // LastModifiedDate is set 3 days and 5 hours after now, so it is later than its
            // CreationDate.
            Mpm oMpm = new Mpm
            {
                IsActive = true,
                CreationDate = DateTime.Now,
                LastModifiedDate = DateTime.Now.AddDays(3).AddHours(5),
                IsDeleted = false,
                Location = "Esfordi/Bafgh sheets, Yazd, Iran",
                Type = "Massive Sulfide",
                Description = "Sedimentary Exhalative Deposits",
                MineOccurenceCount = 6,
                CriteriumItems = new List<CriteriumItem>
                {
                    new CriteriumItem{ IsActive =true, CreationDate= DateTime.Now, LastModifiedDate =  DateTime.Now,IsDeleted = false,Name="Geo.1",Data="01-Geology.jpg"},
                    new CriteriumItem{ IsActive =true, CreationDate= DateTime.Now, LastModifiedDate =  DateTime.Now,IsDeleted = false,Name="Geo.2",Data="01-Geology.jpg"},
                    new CriteriumItem{ IsActive =true, CreationDate= DateTime.Now, LastModifiedDate =  DateTime.Now,IsDeleted = false,Name="Geo.3",Data="01-Geology.jpg"},

                    new CriteriumItem{ IsActive =true, CreationDate= DateTime.Now, LastModifiedDate =  DateTime.Now,IsDeleted = false,Name="Geochemistry",Data="02-OPF-1-Geochemsitry.jpg"},
                    new CriteriumItem{ IsActive =true, CreationDate= DateTime.Now, LastModifiedDate =  DateTime.Now,IsDeleted = false,Name="Alteration",Data="02-OPF-2-Alteration.jpg"},

                    new CriteriumItem{ IsActive =true, CreationDate= DateTime.Now, LastModifiedDate =  DateTime.Now,IsDeleted = false,Name="Dykes",Data="03-HeatSourece-1-Dykes.jpg"},
                    new CriteriumItem{ IsActive =true, CreationDate= DateTime.Now, LastModifiedDate =  DateTime.Now,IsDeleted = false,Name="SDB",Data="03-HeatSourece-2-ShallowBody.jpg"},

                    new CriteriumItem{ IsActive =true, CreationDate= DateTime.Now, LastModifiedDate =  DateTime.Now,IsDeleted = false,Name="RSFaults",Data="04-Structure.jpg"},
                    new CriteriumItem{ IsActive =true, CreationDate= DateTime.Now, LastModifiedDate =  DateTime.Now,IsDeleted = false,Name="GeologyFaults",Data="04-Structure.jpg"}
                },
                Results = new List<Result>
                {
                    new Result{ IsActive =true, CreationDate= DateTime.Now, LastModifiedDate =  DateTime.Now,IsDeleted = false,
                        AlgorithmTypeId= algorithmtypeT1F,RankingItems =  new List<Double>{143.3730720,108.1985990,74.730645,184.9713120,96.7603230,149.3167260,65.4374890,106.3577760,70.8540590},
                        Data="05-Hybrid-Triangular-result.jpg"
                    },
                   new Result
                    {
                        IsActive =true, CreationDate= DateTime.Now, LastModifiedDate =  DateTime.Now,IsDeleted = false,AlgorithmTypeId= algorithmtypeIT2F,
                        RankingItems = new List<Double>{147.71857900000,102.052651000,94.193227,17.68555170,143.077609000,100.63991700000,60.0776790000,10.20716910000,73.31313000000},
                        Data="05-Hybrid-IT2HF-result.jpg"
                    }
                },Evaluation = "The novel hybrid Interval Type-2 Hesitant Hybrid Method yield a better prediction in comparison with Analytic Heirachy Process."
            };
            // The Mpm is added through the DecisionMakings set. Later code reads its Id back as
            // the DecisionMakingId of each factor group.
            context.DecisionMakings.Add(oMpm);
            // After this save, Entity Framework has written the generated key into oMpm.Id and
            // into its child criterium items. The factor-group block relies on both.
            context.SaveChanges();

            // Five more Mpm rows with only location and type set. They have no criterium items,
            // results or factor groups.
            List<Mpm> mpms = new List<Mpm>
            {
                new Mpm{ IsActive =true, CreationDate= DateTime.Now, LastModifiedDate =  DateTime.Now,IsDeleted = false,Location="Bafgh, Yazd, Iran", Type= "Massive Sulfide",},
                new Mpm{ IsActive =true, CreationDate= DateTime.Now, LastModifiedDate =  DateTime.Now,IsDeleted = false,Location="Esfordi,Yazd, Iran",Type= "SEDEX",},
                new Mpm{ IsActive =true, CreationDate= DateTime.Now, LastModifiedDate =  DateTime.Now,IsDeleted = false,Location="Khoonik, Khorasan, Iran",Type= "Gold deposit",},
                new Mpm{ IsActive =true, CreationDate= DateTime.Now, LastModifiedDate =  DateTime.Now,IsDeleted = false,Location="Now Chun,Kerman, Iran",Type= "Copper deposit",},
                new Mpm{ IsActive =true, CreationDate= DateTime.Now, LastModifiedDate =  DateTime.Now,IsDeleted = false,Location="Taher Abad, Khorasan, Iran",Type="Iron Oxide Copper Gold",}
            };
            // The criterium-item queries further down search the whole CriteriumItems table rather
            // than one Mpm's items. They still return only the first Mpm's nine items because
            // these five Mpm rows add none.
            mpms.ForEach(current => context.DecisionMakings.Add(current));
            context.SaveChanges();

            // Working lists reused across the factor-group block. criteriumItems is overwritten by
            // each query, and factorItems is replaced after each group is built.
            List<FactorGroup> factorGroups = new List<FactorGroup>();
            var criteriumItems = new List<CriteriumItem>();

            List<FactorItem> factorItems = new List<FactorItem>();
            #region FactorGroups
            // Matches Geo.1, Geo.2 and Geo.3, the three items whose Data contains "01-Geology".
            // The Geology group therefore gets three factor items, each linked to its criterium
            // item only by Id.
            criteriumItems = context.CriteriumItems.Where(current => current.Data.Contains("01-Geology")).ToList();
            criteriumItems.ForEach(current => { factorItems.Add(new FactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, CriteriumItemId = current.Id }); });
            // The group keeps a reference to the factorItems list object itself, not a copy of its
            // current contents.
            factorGroups.Add(new FactorGroup { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, Name = "Geology", FactorItems = factorItems, DecisionMakingId = oMpm.Id });
            // A fresh list is needed here because the Geology group still holds the old list.
            // Reusing it would add the next group's items to Geology as well.
            factorItems = new List<FactorItem>();

            // Matches Geochemistry and Alteration, giving the group named "OFP" two factor items.
            criteriumItems = context.CriteriumItems.Where(current => current.Data.Contains("02-OPF")).ToList();
            criteriumItems.ForEach(current => { factorItems.Add(new FactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, CriteriumItemId = current.Id }); });
            factorGroups.Add(new FactorGroup { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, Name = "OFP", FactorItems = factorItems, DecisionMakingId = oMpm.Id });
            factorItems = new List<FactorItem>();

            // Matches Dykes and SDB, giving HeatSource two factor items.
            criteriumItems = context.CriteriumItems.Where(current => current.Data.Contains("03-HeatSourece")).ToList();
            criteriumItems.ForEach(current => { factorItems.Add(new FactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, CriteriumItemId = current.Id }); });
            factorGroups.Add(new FactorGroup { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, Name = "HeatSource", FactorItems = factorItems,DecisionMakingId = oMpm.Id });
            factorItems = new List<FactorItem>();

            // Matches RSFaults and GeologyFaults, giving Structure two factor items. That makes
            // nine factor items in total, one per criterium item.
            criteriumItems = context.CriteriumItems.Where(current => current.Data.Contains(@"04-Structure")).ToList();
            criteriumItems.ForEach(current => { factorItems.Add(new FactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, CriteriumItemId = current.Id }); });
            factorGroups.Add(new FactorGroup { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, Name = "Structure", FactorItems = factorItems,DecisionMakingId = oMpm.Id });
            factorItems = new List<FactorItem>();

            // Adding the groups also adds their nested FactorItems lists, so one save writes both
            // the groups and the factor items.
            context.FactorGroups.AddRange(factorGroups);
            // The factor groups and factor items need database Ids before the dependency items and
            // the factor-item lookups below can reference them.
            context.SaveChanges();
            #endregion FactorGroups

            // Reloads the four saved groups so each has its database Id and Name for building
            // dependency items.
            factorGroups = context.FactorGroups.Where(current => current.DecisionMakingId == oMpm.Id).ToList();
            List<DependencyItem> dependencyItems = new List<DependencyItem>();
            // The nested loops pair every group with every group, itself included. With four
            // groups this yields 4 × 4 = 16 dependency items, for example "Geology -> OFP" and
            // "Geology -> Geology".
            foreach (var factorGroupStart in factorGroups)
            {
                foreach (var factorGroupEnd in factorGroups)
                {
                    dependencyItems.Add(new DependencyItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = factorGroupStart.Id, EndFactorGroupId = factorGroupEnd.Id,Description = factorGroupStart.Name +" -> "+factorGroupEnd.Name});
                }
            }

            #region DependencyMatrix
            // Only the four self-pairs, where start and end are the same group, get a Matrix. The
            // other twelve dependency items are saved without one.
            dependencyItems.ForEach(current =>
            {
                if (current.StartFactorGroupId == current.EndFactorGroupId)
                {
                    // Looks the group name up in the database from its Id. A name outside the four
                    // cases below leaves Matrix unset.
                    var name = context.FactorGroups.Where(factorGroup => factorGroup.Id == current.StartFactorGroupId).FirstOrDefault().Name;
                    switch (name)
                    {
                        case "Geology":
                            // The matrix format is rows separated by "\n" and cells separated by
                            // ";", with each cell a triple in parentheses. Geology is 3×3 because
                            // it has three factor items. Each cell below the diagonal holds the
                            // reciprocals of its mirror cell in reverse order, so (7,8,9) becomes
                            // (1/9,1/8,1/7) ≈ (0.111,0.125,0.143), and (9,10,10) becomes
                            // (0.1,0.1,0.111).
                            current.Matrix = "(1,1,1);(7,8,9);(9,10,10)\n" +
                                "(0.111111111111111, 0.125, 0.142857142857143); (1,1,1); (7,8,9)\n" +
                                "(0.1,0.1,0.111111111111111); (0.111111111111111,0.125,0.142857142857143); (1,1,1)";
                            break;
                        case "OFP":
                            // OFP has two factor items, so its matrix is 2×2. Here (1,2,3) mirrors
                            // to (1/3,1/2,1) ≈ (0.333,0.5,1).
                            current.Matrix = "(1,1,1);(1,2,3)\n(0.333333333333333, 0.5, 1); (1,1,1)";
                            break;
                        case "HeatSource":
                            // HeatSource is 2×2 as well. Here (9,10,10) mirrors to (1/10,1/10,1/9)
                            // = (0.1,0.1,0.111).
                            current.Matrix = "(1,1,1);(9,10,10)\n(0.1, 0.1, 0.111111111111111); (1,1,1)";
                            break;
                        case "Structure":
                            current.Matrix = "(1,1,1);(1,2,3)\n(0.333333333333333, 0.5, 1); (1,1,1)";
                            break;
                    }
                }
            }); 
            #endregion DependencyMatrix

            // All sixteen dependency items are added, including the twelve with no Matrix.
            context.DependencyItems.AddRange(dependencyItems);

            context.SaveChanges();

            #region DependencyFactorItems
            // Each group below gets one DependencyFactorItem for each factor item that belongs to
            // another group. The group's own items are never included, which gives 6 rows for
            // Geology and 7 each for OFP, HeatSource and Structure.
            List<DependencyFactorItem> dependencyFactorItems = new List<DependencyFactorItem>();
            // A single variable reused for every new row. Each assignment creates a new object, so
            // rows already added to the list are not changed.
            DependencyFactorItem oDependencyFactorItem = null;
            //Geology
            #region DependencyFactorItems.Geology
            var groupNameID = context.FactorGroups.Where(current => current.Name == "Geology").FirstOrDefault().Id;
            #region Geochemistry
            // StartFactorGroupId is the group under comparison, here Geology.
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            // Filtering on the CriteriumItem navigation property turns into a join in the database
            // query. The name must be unique among criterium items, or FirstOrDefault picks an
            // arbitrary match.
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "Geochemistry").FirstOrDefault().Id;
            // Geology's comparison strings have two cells on their first line and one cell on
            // their second. The rows for the other groups hold a single triple.
            oDependencyFactorItem.ComparisonMatrix = "(1,2,3);(0.1,0.1,1)\n(7, 8, 9)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion Geochemistry
            #region Alteration
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "Alteration").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(1,2,3);(0.1,0.1,1)\n(7, 8, 9)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion Alteration
            #region Dykes
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "Dykes").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(1,2,3);(0.1,0.1,1)\n(7, 8, 9)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion Dykes
            #region SDB
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "SDB").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(1,2,3);(0.1,0.1,1)\n(7, 8, 9)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion SDB
            #region RSFaults
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "RSFaults").FirstOrDefault().Id;
            // The two fault items compared against Geology get (0.1,0.1,1) in every cell, unlike
            // the (1,2,3)/(7,8,9) pattern used for the other four items.
            oDependencyFactorItem.ComparisonMatrix = "(0.1,0.1,1);(0.1,0.1,1)\n(0.1, 0.1, 1)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion RSFaults
            #region GeologyFaults
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "GeologyFaults").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(0.1,0.1,1);(0.1,0.1,1)\n(0.1, 0.1, 1)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion GeologyFaults
            // AddRange only marks the rows as added in the context. The group lookups that follow
            // read FactorGroups and FactorItems, which were saved earlier, so they are not
            // affected.
            context.DependencyFactorItems.AddRange(dependencyFactorItems);
            #endregion DependencyFactorItems.Geology


            #region DependencyFactorItems.OFP
            // A new list is started for OFP, so rows already passed to AddRange are not added a
            // second time.
            dependencyFactorItems = new List<DependencyFactorItem>();
            // groupNameID is reassigned for each group. Group names are unique here because only
            // one set of four groups is seeded.
            groupNameID = context.FactorGroups.Where(current => current.Name == "OFP").FirstOrDefault().Id;

            #region Geo.1
            // OFP compares against all nine factor items except its own Geochemistry and
            // Alteration.
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "Geo.1").FirstOrDefault().Id;
            // From here on, each comparison holds one triple, for example "(1,2,3)" or "(7,8,9)".
            oDependencyFactorItem.ComparisonMatrix = "(1,2,3)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion Geo.1
            #region Geo.2
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "Geo.2").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(1,2,3)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion Geo.2
            #region Geo.3
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "Geo.3").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(7,8,9)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion Geo.3
            #region Dykes
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "Dykes").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(7,8,9)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion Dykes
            #region SDB
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "SDB").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(0.1,0.1,1)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion SDB
            #region RSFaults
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "RSFaults").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(0.1,1,2)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion RSFaults
            #region GeologyFaults
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "GeologyFaults").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(0.1,0.1,1)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion GeologyFaults
            // Adds OFP's seven comparison rows to the context.
            context.DependencyFactorItems.AddRange(dependencyFactorItems);
            #endregion DependencyFactorItems.OFP

            #region DependencyFactorItems.HeatSource
            // A new list is started for HeatSource, again so that the OFP rows are not added
            // twice.
            dependencyFactorItems = new List<DependencyFactorItem>();
            groupNameID = context.FactorGroups.Where(current => current.Name == "HeatSource").FirstOrDefault().Id;

            #region Geo.1
            // HeatSource compares against all factor items except its own Dykes and SDB. Every row
            // uses (7,8,9) except RSFaults, which uses (0.1,0.1,1).
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "Geo.1").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(7,8,9)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion Geo.1
            #region Geo.2
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "Geo.2").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(7,8,9)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion Geo.2
            #region Geo.3
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "Geo.3").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(7,8,9)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion Geo.3
            #region Geochemistry
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "Geochemistry").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(7,8,9)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion Geochemistry
            #region Alteration
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "Alteration").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(7,8,9)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion Alteration
            #region RSFaults
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "RSFaults").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(0.1,0.1,1)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion RSFaults
            #region GeologyFaults
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "GeologyFaults").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(7,8,9)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion GeologyFaults
            // Adds HeatSource's seven comparison rows to the context.
            context.DependencyFactorItems.AddRange(dependencyFactorItems);
            #endregion DependencyFactorItems.HeatSource

            #region DependencyFactorItems.Structure
            // A new list is started for Structure.
            dependencyFactorItems = new List<DependencyFactorItem>();
            groupNameID = context.FactorGroups.Where(current => current.Name == "Structure").FirstOrDefault().Id;

            #region Geo.1
            // Structure compares against the seven factor items outside its own RSFaults and
            // GeologyFaults. The three Geo items and Dykes get (1,2,3), while Geochemistry,
            // Alteration and SDB get (0.1,0.1,1).
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "Geo.1").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(1,2,3)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion Geo.1
            #region Geo.2
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "Geo.2").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(1,2,3)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion Geo.2
            #region Geo.3
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "Geo.3").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(1,2,3)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion Geo.3
            #region Geochemistry
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "Geochemistry").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(0.1,0.1,1)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion Geochemistry
            #region Alteration
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "Alteration").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(0.1,0.1,1)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion Alteration
            #region Dykes
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "Dykes").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(1,2,3)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion Dykes
            #region SDB
            oDependencyFactorItem = new DependencyFactorItem { IsActive = true, CreationDate = DateTime.Now, LastModifiedDate = DateTime.Now, IsDeleted = false, StartFactorGroupId = groupNameID };
            oDependencyFactorItem.ComparisonFactorId = context.FactorItems.Where(current => current.CriteriumItem.Name == "SDB").FirstOrDefault().Id;
            oDependencyFactorItem.ComparisonMatrix = "(0.1,0.1,1)";
            dependencyFactorItems.Add(oDependencyFactorItem);
            #endregion SDB
            // Adds Structure's seven rows, bringing the dependency-factor rows added in this
            // method to 27.
            context.DependencyFactorItems.AddRange(dependencyFactorItems);
            #endregion DependencyFactorItems.Structure
            #endregion DependencyFactorItems

            // Calls the base initializer's Seed after all the data above has been added.
            base.Seed(context);
        }
    }

}
