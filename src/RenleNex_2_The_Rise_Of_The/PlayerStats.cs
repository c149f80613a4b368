/*
 * Holds a player's saved profile as a data-contract struct: progress, ranking, purchases, tutorial
 * flags and settings. The constructor sets a new profile's defaults, and CheckExp and
 * CheckRankingExp advance level and rank by at most one step per call when their thresholds are
 * met. Per-vehicle upgrade data lives in two grids sized 9 by the upgrade count, and these grids
 * are not data members, so it is saved through flat arrays. Load spreads the flat arrays back into
 * the grids and installs the chosen upgrades on VehicleHandler.Vehicles. DeepCopy builds a fresh
 * copy, runs Load first when the grids are missing, and flattens the grids and the installed
 * upgrades back out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace RenleNex_2_The_Rise_Of_The
{
    [DataContract]
    public struct PlayerStats
    {
        /// <summary>
        /// Level step for the experience curve: each level-up raises RequiredExp by half of the new
        /// level times this value.
        /// </summary>
        const int baseExpLevel = 100;
        //tutorial
        [DataMember]
        public bool ControleByTouchScreen;
        [DataMember]
        public bool ShowenKeyboardTutorial;
        [DataMember]
        public bool ShowenKeyboardBoostTutorial;
        //stats
        [DataMember]
        public int _Crashes;
        [DataMember]
        public int _Engine_Blowups;
        [DataMember]
        public float _Time_Spent;
        [DataMember]
        public int _Number_Of_Attemps;
        [DataMember]
        public int _RankingPoints;
        [DataMember]
        public int _BonesBroken;

        //basics
        [DataMember]
        public int lvl;
        [DataMember]
        public int Exp;
        [DataMember]
        public int TotalExp;
        [DataMember]
        public int RequiredExp;
        [DataMember]
        public int Credits;
        /// <summary>
        /// Ids of owned vehicles. DeepCopy drops repeats, and falls back to just vehicle 0 when
        /// this is null.
        /// </summary>
        [DataMember]
        public List<int> VehiclesOwned;
        [DataMember]
        public int selected_Vehicle;
        //vehicle storage



        public int[,] Vehicle_Upgrade_Tiers;
        /// <summary>
        /// Ownership grid of the same shape, carried by vsOwn when saved.
        /// </summary>
        public bool[,] Vehicle_Upgrdae_Own;


        /// <summary>
        /// Flattened Vehicle_Upgrade_Tiers: entry i holds vehicle i % 9 and upgrade i / 9, so the
        /// nine vehicles of upgrade 0 come first.
        /// </summary>
        [DataMember]
        public int[] VsUpgrade;

        /// <summary>
        /// Flattened Vehicle_Upgrdae_Own, in the same order as VsUpgrade.
        /// </summary>
        [DataMember]
        public bool[] vsOwn;
        /// <summary>
        /// Installed upgrade id per vehicle and slot: 27 entries for 9 vehicles by 3 slots, laid
        /// out like VsUpgrade, so entry 10 is vehicle 1, slot 1. Load skips negative entries.
        /// </summary>
        [DataMember]
        public int[] Installed_Upgrades;
        


        [DataMember]
        public bool ShowenMorphTutorial;
        [DataMember]
        public bool ShowenScoreTutorial;
        //ranks
        [DataMember]
        public string PrimaryKey;
        [DataMember]
        public string Name;
        /// <summary>
        /// Rank counts down from 26 toward 1 each time CheckRankingExp passes, and DeepCopy turns a
        /// 0 back into 26.
        /// </summary>
        [DataMember]
        public byte Rank;
        [DataMember]
        public int Win;
        [DataMember]
        public int Lost;
        [DataMember]
        public int Draw;
        [DataMember]
        public int Outstanding;
        /// <summary>
        /// Running _RankingPoints total needed for the next rank. It grows by 40% per rank, and
        /// DeepCopy restores 2000 when it is 0.
        /// </summary>
        [DataMember]
        public int RankingPointsRequired;
        [DataMember]
        public bool CheatCatch;
        [DataMember]
        public bool CoinMagnet;
        [DataMember]
        public int DoubleExp;
        [DataMember]
        public bool RemoveLevelReq;
        [DataMember]
        public bool UnlockAllLevels;
        //multiplayer info
        [DataMember]
        public int NumberOfShields;
        [DataMember]
        public int NOS;
        //settings
        [DataMember]
        public bool ShowNotifications;
        [DataMember]
        public float AudioVolume;
        [DataMember]
        public float EffectVolume;
        [DataMember]
        public byte Colour;
        [DataMember]
        public bool Rated;
        [DataMember]
        public bool Shared;
        [DataMember]
        public bool ShownOutOfNos;
        [DataMember]
        public int VideoMode;
        [DataMember]
        public bool Intro;
        [DataMember]
        public bool WorldSelection;
        [DataMember]
        public bool StageSelection;
        [DataMember]
        public bool LevelSelection;
        [DataMember]
        public bool AskForReview;
        [DataMember]
        public List<string> PromoCodes;
        [DataMember]
        public int DayLastShowedSpecial;
        [DataMember]
        public bool DisableAds;
        [DataMember]
        public bool UnlockedWorld2;
        [DataMember]
        public bool UnlockedWorld3;
        [DataMember]
        public bool BuyAllVehiclals;
        [DataMember]
        public string PlayerUniqueId;
        [DataMember]
        public List<IAPRecord> IAPRecords;
        [DataMember]
        public bool CheckedForOldIap;
        [DataMember]
        public bool ShowKeyboardTutoirals;
        [DataMember]
        public int LastShareDay;

        [DataMember]
        public int HUDOffset;
        [DataMember]
        public float HUDScale;

        

        /// <summary>
        /// Builds a new profile's defaults. The grids and flat arrays are sized from
        /// UpgradeHandler.Upgrades.Count, so that list must already be filled.
        /// </summary>
        public PlayerStats(bool b)
        {
            LastShareDay = -1;
            IAPRecords = new List<IAPRecord>();
            ControleByTouchScreen = true;
            CheckedForOldIap=false;
            BuyAllVehiclals = false;
            ShowKeyboardTutoirals = false;
            ShowenKeyboardTutorial = false;
            ShowenKeyboardBoostTutorial = false;
            PlayerUniqueId = "test";
            UnlockedWorld2 = false;
            UnlockedWorld3 = false;
            DayLastShowedSpecial = 0;
            ShownOutOfNos = false;
            CoinMagnet = false;
            DoubleExp = 0;
            CheatCatch = false;
            Rank = 26;
            PrimaryKey = null;
            Name = null;
            ShowenMorphTutorial = false;
            ShowenScoreTutorial = false;
            RemoveLevelReq = false;
            UnlockAllLevels = false;
            AskForReview = false;
            TotalExp = 0;
            lvl = 1;
            Exp = 0;
            RequiredExp = 250;
            _Crashes = 0;
            _Engine_Blowups = 0;
            _Time_Spent = 0;
            _Number_Of_Attemps = 0;
            _RankingPoints = 0;
            _BonesBroken = 0;
            Credits = 1000000;
            // A new profile starts owning vehicle 0, which is also the selected vehicle.
            VehiclesOwned = new List<int>();
            VehiclesOwned.Add(0);
            selected_Vehicle = 0;
            Win = 0;
            Lost = 0;
            Draw = 0;
            Colour = 0;
            RankingPointsRequired = 2000;
            Outstanding = 0;
            AudioVolume = 1f;
            EffectVolume = 0.7f;
            ShowNotifications = true;
            Vehicle_Upgrade_Tiers = new int[9, UpgradeHandler.Upgrades.Count];
            Vehicle_Upgrdae_Own = new bool[9, UpgradeHandler.Upgrades.Count];
            vsOwn = new bool[9 * UpgradeHandler.Upgrades.Count];
            VsUpgrade = new int[9 * UpgradeHandler.Upgrades.Count];
            Installed_Upgrades = new int[27];
            NOS = 1000;
            NumberOfShields = 0;
            Rated = false;
            Shared = false;
            VideoMode = 1;
            Intro = false;
            WorldSelection = false;
            StageSelection = false;
            LevelSelection = false;
            HUDScale = 0f;
            HUDOffset = 40;
            PromoCodes = new List<string>();

            
            
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < UpgradeHandler.Upgrades.Count; j++)
                {
                    Vehicle_Upgrdae_Own[i, j] = false;
                    Vehicle_Upgrade_Tiers[i, j] = 0;
                }
            }
            DisableAds = false;
        }
        /// <summary>
        /// Spends RequiredExp out of Exp and raises the bar for the next level. Example: lvl 1,
        /// RequiredExp 250 and Exp 300 give Exp 50, lvl 2 and RequiredExp 250 + 2*100*0.5 = 350;
        /// the next level adds 150 to reach 500.
        /// </summary>
        void CalculateNextExpLevel()
        {
            Exp -= RequiredExp;
            //exp's = base*level
            lvl++;
            RequiredExp += (int)(lvl * baseExpLevel * 0.5f);
        }
        /// <returns> used to display a levelup notification </returns>
        public bool CheckExp()
        {
            // Only one level is gained per call, and Exp still above the new RequiredExp waits for
            // a later call.
            if (Exp >= RequiredExp)
            {
                CalculateNextExpLevel();
                return true;
            }
            return false;
        }
        /// <returns>used to display a rank up notification</returns> 
        public bool CheckRankingExp()
        {
           
            
            // _RankingPoints is compared as a running total and is never reduced here; the bar
            // grows instead, from 2000 to 2800 to 3920.
            if (_RankingPoints >= RankingPointsRequired)
            {
                RankingPointsRequired = (int)(RankingPointsRequired*1.4f);
                // Rank stops at 1, yet true is still returned whenever the threshold is met.
                if(Rank>1)
                Rank--;
                return true; 
            }
            return false;
        }


        /// <summary>
        /// Needs both grids allocated and the flat arrays at least 9 times the upgrade count long.
        /// It overwrites every grid cell and writes into VehicleHandler.Vehicles.
        /// </summary>
        public void Load()
        {
           int id=0;
           int n = 0;
           // id walks the nine vehicles and n the upgrade, moving on to the next upgrade after
           // vehicle 8; this undoes the flattening that DeepCopy does.
           for (int i = 0; i < 9*UpgradeHandler.Upgrades.Count; i++)
                {
                    Vehicle_Upgrdae_Own[id,n] =vsOwn[i];
                 
                    
                    Vehicle_Upgrade_Tiers[id,n]=VsUpgrade[i];
                    id++;
                    
                    if (id >= 9)
                    {
                        n++;
                        id = 0;
                    }
                }
           id = 0;
           n = 0;
                // Same walk over the 27 installed entries, with n as the slot: each non-negative
                // id is recorded in the vehicle's slot together with that upgrade's Tiers entry.
                for (int i = 0; i < 27; i++)
                { if (Installed_Upgrades[i] >= 0)
                    {int k=Vehicle_Upgrade_Tiers[id,Installed_Upgrades[i]]-1;
                    // The tiers bought less one is the index of the top tier, as PickUpgrade takes
                    // it; it is capped at 2 whatever tier is stored.
                    if(k>2)
                    k=2;
                int j=Installed_Upgrades[i];
                VehicleHandler.Vehicles[id].InstalledUpgradesId[n] = Installed_Upgrades[i];
                VehicleHandler.Vehicles[id].InstalledUpgrades[n] = UpgradeHandler.Upgrades[j].Tiers[k];
                    }
                    id++;
                    if (id >= 9)
                    {
                        n++;
                        id = 0;
                    }
                }

        }
        /// <summary>
        /// Returns a new profile holding this one's values, and also corrects a 0
        /// RankingPointsRequired or Rank on this instance itself. IAPRecords and PromoCodes are
        /// assigned by reference, so both profiles share those lists, while VehiclesOwned and the
        /// arrays are rebuilt for the copy.
        /// </summary>
        public PlayerStats DeepCopy()
        {
            PlayerStats a = new PlayerStats(true);
            a.BuyAllVehiclals = this.BuyAllVehiclals;
            a.ControleByTouchScreen = ControleByTouchScreen;
            a.ShowKeyboardTutoirals = ShowKeyboardTutoirals;
            a.ShowenKeyboardTutorial = ShowenKeyboardTutorial;
            a.ShowenKeyboardBoostTutorial = ShowenKeyboardBoostTutorial;
            a.CheckedForOldIap = CheckedForOldIap;
            a.IAPRecords = this.IAPRecords;
            a.DisableAds = DisableAds;
            a.UnlockedWorld2 = UnlockedWorld2;
            a.UnlockedWorld3 = UnlockedWorld3;
            a.LastShareDay = LastShareDay;
            a.PlayerUniqueId = PlayerUniqueId;
            ProfileData.linenumber++;
            a._BonesBroken = _BonesBroken;
             ProfileData.linenumber++;
            a._Crashes = _Crashes;
            ProfileData.linenumber++;
            a._Engine_Blowups = _Engine_Blowups;
            ProfileData.linenumber++;
            a._Number_Of_Attemps = _Number_Of_Attemps;
            ProfileData.linenumber++;
            a._RankingPoints = _RankingPoints;
            ProfileData.linenumber++;
            a._Time_Spent = _Time_Spent;
            ProfileData.linenumber++;
            a.Credits = Credits;
            ProfileData.linenumber++;
            a.Exp = Exp;
            ProfileData.linenumber++;
            a.lvl = lvl;
             ProfileData.linenumber++;
            a.RequiredExp = RequiredExp;
            ProfileData.linenumber++;
            a.TotalExp = TotalExp;
             ProfileData.linenumber++;
            a.ShowenMorphTutorial = this.ShowenMorphTutorial;
             ProfileData.linenumber++;
            a.ShowenScoreTutorial = this.ShowenScoreTutorial;
             ProfileData.linenumber++;
            a.Name = Name;
             ProfileData.linenumber++;
            a.Win = this.Win;
             ProfileData.linenumber++;
             a.Lost=this.Lost;
            ProfileData.linenumber++;
            a.Draw = Draw;
              ProfileData.linenumber++;
            a.Outstanding=Outstanding;
             ProfileData.linenumber++;
            a.PrimaryKey=this.PrimaryKey;
            ProfileData.linenumber++;
            a.CheatCatch = this.CheatCatch;
            a.ShownOutOfNos = this.ShownOutOfNos;
            ProfileData.linenumber++;
            a.DoubleExp = this.DoubleExp;
            a.CoinMagnet=CoinMagnet;
            a.UnlockAllLevels=UnlockAllLevels;
            a.RemoveLevelReq=RemoveLevelReq;
            a.AudioVolume = this.AudioVolume;
            a.EffectVolume = this.EffectVolume;
            a.ShowNotifications = this.ShowNotifications;
            
            
            a.NOS = this.NOS; 
            a.NumberOfShields=this.NumberOfShields;
            a.Colour = Colour;
            a.Rated = Rated;
            a.Shared = Shared;
            a.WorldSelection = WorldSelection;
            a.StageSelection = StageSelection;
            a.Intro = Intro;
            a.LevelSelection = LevelSelection;
            a.AskForReview= AskForReview;
            a.PromoCodes = PromoCodes;
            a.DayLastShowedSpecial = DayLastShowedSpecial;
            a.HUDOffset = HUDOffset;
            a.HUDScale = HUDScale;
            if(RankingPointsRequired==0)
                RankingPointsRequired=2000;
            ProfileData.linenumber++;
            a.RankingPointsRequired = RankingPointsRequired;
             ProfileData.linenumber++;
            if(Rank==0)
                Rank=26;
            ProfileData.linenumber++;
            a.Rank = Rank;
             ProfileData.linenumber++;
            // Clear removes the vehicle 0 the constructor added, so only the source's vehicles
            // remain, without repeats; when the source list is null, vehicle 0 is put back.
            a.VehiclesOwned.Clear();
              ProfileData.linenumber++;
            a.VideoMode = VideoMode;
            if (VehiclesOwned != null)
                for (int i = 0; i < VehiclesOwned.Count; i++)
                {
                    if (a.VehiclesOwned.Contains(VehiclesOwned[i]) == false)
                        a.VehiclesOwned.Add(VehiclesOwned[i]);
                }
            else a.VehiclesOwned.Add(0);
              ProfileData.linenumber++;
            a.selected_Vehicle = selected_Vehicle;
             ProfileData.linenumber++;
            //upgrades

                
            
        



        
            if (Vehicle_Upgrade_Tiers==null)
            {
                // The grids are null after deserialization because they are not data members. They
                // are rebuilt here, and Load then refills every cell from the flat arrays,
                // replacing the placeholder tier 1.
                Vehicle_Upgrade_Tiers = new int[9, UpgradeHandler.Upgrades.Count];
                Vehicle_Upgrdae_Own = new bool[9, UpgradeHandler.Upgrades.Count];
                for (int  i = 0; i < 9; i++)
                { for (int j = 0; j < UpgradeHandler.Upgrades.Count; j++)
                    {
                        Vehicle_Upgrdae_Own[i,j]=false;
                        Vehicle_Upgrade_Tiers[i,j]=1;
                    }
                }
                Load();
            }
              ProfileData.linenumber++;
            // The copy's grids, allocated by its constructor, take this profile's values cell by
            // cell.
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < UpgradeHandler.Upgrades.Count; j++)
                {
                    a.Vehicle_Upgrade_Tiers[i, j] = Vehicle_Upgrade_Tiers[i, j];
                    a.Vehicle_Upgrdae_Own[i,j] = Vehicle_Upgrdae_Own[i, j];
                    
                }
                
            }
               ProfileData.linenumber++;
            int id=0;
            int n=0;
            a.vsOwn = new bool[9 * UpgradeHandler.Upgrades.Count];
        a.VsUpgrade = new int[9 * UpgradeHandler.Upgrades.Count];
        ProfileData.linenumber++;
            // Flattens the grids into the copy's new flat arrays in the same order that Load reads
            // them.
            for (int i = 0; i < 9*UpgradeHandler.Upgrades.Count; i++)
                {
                    a.vsOwn[i] = Vehicle_Upgrdae_Own[id,n];
                    a.VsUpgrade[i] = Vehicle_Upgrade_Tiers[id, n];
                    id++;
                    if (id >= 9)
                    {
                        n++;
                        id = 0;
                    }
                }
             ProfileData.linenumber++;
            id=0;
            n=0;
            a.Installed_Upgrades = new int[27];
        // Installed upgrades are read from VehicleHandler.Vehicles, not from this profile's
        // Installed_Upgrades, so the copy saves what is installed on the vehicles at this moment.
        for (int i = 0; i < 27; i++)
        {
             a.Installed_Upgrades[i]= VehicleHandler.Vehicles[id].InstalledUpgradesId[n];
                    id++;
                    if (id >= 9)
                    {
                        n++;
                        id = 0;
                    }
        }
        return a;
        }
    }
}
