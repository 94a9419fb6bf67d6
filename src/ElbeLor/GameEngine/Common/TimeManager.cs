/*
 * Runs two 30-second countdowns, one for interstitials and one for reward videos. Each is a
 * coroutine that lowers its counter once a second until it reaches zero. Callers start a countdown
 * and later poll whether it has hit zero. The component stores itself as the static instance on
 * Awake. Two static helpers compare the saved quit time and login day from the user data service
 * with the current clock.
 */
using System;
using UnityEngine;
using System.Collections;

namespace ElbeLor.GameEngine.Common
{
    public class TimeManager : MonoBehaviour
    {
        /// <summary>
        /// Both counters start at 0, so both availability checks report true before any timer has
        /// been started.
        /// </summary>
        private int _interstitialCD;
        private int _rewardVideoCD;
        private Coroutine _interstitialTimer, _rewardVideoTimer;

        private static TimeManager _instance;

        public static TimeManager Instance
        {
            get
            {
                return _instance;
            }
        }

        private void Awake()
        {
            _instance = this;
        }

        public void StartInterstitialTimer()
        {
            _interstitialCD = 30;
            // A restart replaces the running countdown, so only one counts the seconds.
            if (_interstitialTimer != null)
            {
                StopCoroutine(_interstitialTimer);
            }
            _interstitialTimer = StartCoroutine(InterstitialTimer());
        }

        IEnumerator InterstitialTimer()
        {
            // The counter drops before each wait, so it reaches 0 about 29 seconds after the
            // start: 30 becomes 29 at once, then loses one per second.
            while (_interstitialCD > 0)
            {
                _interstitialCD--;
                yield return new WaitForSeconds(1);
            }
        }

        public void StartRewardTimer()
        {
            _rewardVideoCD = 30;
            if (_rewardVideoTimer != null)
            {
                StopCoroutine(_rewardVideoTimer);
            }
            _rewardVideoTimer = StartCoroutine(RewardVideoTimer());
        }

        IEnumerator RewardVideoTimer()
        {
            while (_rewardVideoCD > 0)
            {
                _rewardVideoCD--;
                yield return new WaitForSeconds(1);
            }
        }

        public bool IsInterstitialCDExpired()
        {
            return _interstitialCD == 0;
        }

        public bool IsRewardVideoAvailable()
        {
            return _rewardVideoCD == 0;
        }

        public static int GetLeaveDay()
        {
            // Only a quit time earlier than now counts; a later one gives 0. Both values are tick
            // counts and Days keeps whole days, so 36 hours away gives 1.
            if (UserDataManager.Instance.GetService().lastQuitTime.CompareTo(DateTime.UtcNow.Ticks) < 0)
            {
                TimeSpan startTime = new TimeSpan(UserDataManager.Instance.GetService().lastQuitTime);
                TimeSpan endTime = new TimeSpan(DateTime.UtcNow.Ticks);
                TimeSpan timeSpan = endTime.Subtract(startTime).Duration();
                return timeSpan.Days;
            }

            return 0;
        }

        public static bool IsNextDay()
        {
            // True once local midnight today is later than the stored login-day ticks, so any
            // value stored before today counts as a new day.
            return DateTime.Today.Ticks > UserDataManager.Instance.GetService().lastLoginDay;
        }
    }
}
