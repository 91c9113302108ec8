/*
 * Works out reward amounts as obscured longs. The dealer and video payouts come from per-level
 * tables, indexed by the level that LevelManager.MoneyToLevel derives from the stored "playerXu"
 * balance. ThuongTetSalary draws a random multiple of the video payout, and the card rewards turn
 * a card value or a purchase id into a payout.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Lean.Localization;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
    class Parameters
    {
        /// <summary>
        /// Indexed by player level, so entry 0 pays 90 at the lowest level.
        /// </summary>
        ObscuredLong[] dealerSalary = new ObscuredLong[] { 90, 180, 450, 900, 1_800, 4_500, 9_000, 18_000, 45_000, 90_000, 180_000 };
        ObscuredLong _giftXu = 200L;
        ObscuredLong firstSalary = 600;
        public ObscuredLong DealerSalary
        {
            get
            {
                return GetSalaryDealer();
            }
        }

        public ObscuredLong FirstSalary
        {
            get
            {
                return firstSalary;
            }
        }

        public ObscuredLong VideoSalary
        {
            get
            {
                return GetSalaryVideo();
            }
        }

        public ObscuredLong ThuongTetSalary
        {
            get
            {
                // GetSalaryVideo is read twice to form the bounds, so a video payout of 100 yields
                // an amount between 200 and 400.
                ObscuredLong random = (long)UnityEngine.Random.Range((long)GetSalaryVideo() * 2L, (long)GetSalaryVideo() * 4L);
                return random;
            }
        }
        /// <summary>
        /// Per-level video payouts, parallel to dealerSalary and ten times larger at level 0.
        /// </summary>
        ObscuredLong[] _Video_Salary = new ObscuredLong[] { 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000, 100_000L, 200_000L };
        Dictionary<ObscuredLong, ObscuredLong> cardSalary = new Dictionary<ObscuredLong, ObscuredLong>()
        {
            { 10_000 , 10_000},
            { 20_000 , 30_000},
            { 50_000 , 150_000},
            { 100_000 , 500_000},
            { 200_000, 2_000_000},
            { 500_000, 10_000_000},
        };
        Dictionary<string, ObscuredLong> _idIAP2Value = new Dictionary<string, ObscuredLong>()
        {
            { "10k" , 10_000},
            { "20k" , 20_000},
            { "50k" , 50_000},
            { "100k" , 100_000},
            { "200k", 200_000},
            { "500k", 500_000},
        };
        /// <summary>
        /// Resolves the id to a card value through _idIAP2Value and then to a payout: "50k" gives
        /// 50_000, which gives 150_000. An unknown id throws KeyNotFoundException.
        /// </summary>
        public ObscuredLong GetCardSalary(string id)
        {
            return cardSalary[_idIAP2Value[id]];
        }

        public ObscuredLong GetCardSalary(ObscuredLong cardValue)
        {
            // Values outside the table fall back to ten times the value, so 30_000 pays 300_000.
            if (cardSalary.ContainsKey(cardValue))
            {
                return cardSalary[cardValue];
            }
            return (long)cardValue * 10L;
        }
        ObscuredLong GetSalaryVideo()
        {
            int level = LevelManager.MoneyToLevel(ObscuredPrefs.GetLong("playerXu"));
            // Clamps the level so that a level past the table's end reuses the last payout.
            if (level >= _Video_Salary.Length)
            {
                level = _Video_Salary.Length - 1;
            }
            return _Video_Salary[level];
        }
        ObscuredLong GetSalaryDealer()
        {
            int level = LevelManager.MoneyToLevel(ObscuredPrefs.GetLong("playerXu"));
            if (level >= dealerSalary.Length)
            {
                level = dealerSalary.Length - 1;
            }
            return dealerSalary[level];
        }
    }
}
