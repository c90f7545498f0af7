using System;

namespace Assets.Scripts.LeagueBattle.Model
{
    /// <summary>
    /// A countdown to a point in time, moved on by Update.
    /// </summary>
    public class TimeRange
    {
        private DateTime endTime;
        private TimeSpan remain;

        public void StartTimer(DateTime endTime)
        {
            this.endTime = endTime;
            Update();
        }

        public void Update()
        {
            remain = endTime - GameTimeModel.Now();
        }

        public bool IsArriver()
        {
            return remain <= TimeSpan.Zero;
        }

        /// <summary>
        /// The time left as a date counted from day 1 (zero when arrived).
        /// </summary>
        public DateTime GetDurationTime()
        {
            return DateTime.MinValue + (IsArriver() ? TimeSpan.Zero : remain);
        }
    }
}
