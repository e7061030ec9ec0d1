/*
 * Holds a serializable set of automatic-deletion settings: a start time, a pause, a period, an age
 * threshold, a failed-job flag and a purge retention age. Every property setter also clears
 * IsDefault. IsDefault therefore stays true only for an object built by the parameterless
 * constructor and never assigned through a property.
 */
using System;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Xml.Xsl;

namespace Obrefen.CalveLor.WFDBCommon
{
    [Serializable]
    public class AutomaticDeletionParams
    {
        private TimeSpan _deleteStartTime;
        private TimeSpan _deletePause;
        private TimeSpan _deletePeriod;
        private TimeSpan _deleteAge;
        private bool _deleteFailedJobs;
        private TimeSpan _purgeRetentionAge;

        /// <summary>
        /// Exposed read-only through IsDefault. It is cleared by every setter, even when the
        /// assigned value equals the current one.
        /// </summary>
        private bool _isDefault;

        public TimeSpan deleteStartTime
        {
            get { return _deleteStartTime; }
            // For example, assigning TimeSpan.Zero to a fresh default object leaves the value
            // unchanged but still makes IsDefault false.
            set
            {
                _deleteStartTime = value;
                _isDefault = false;
            }
        }
        public TimeSpan deletePause
        {
            get { return _deletePause; }
            set
            {
                 _deletePause = value;
                 _isDefault = false;
            }
        }
        public TimeSpan deletePeriod
        {
            get { return _deletePeriod; }
            set
            {
                _deletePeriod = value;
                _isDefault = false;
            }
        }
        public TimeSpan deleteAge
        {
            get { return _deleteAge; }
            set
            {
                _deleteAge = value;
                _isDefault = false;
            }
        }
        public bool deleteFailedJobs
        {
            get { return _deleteFailedJobs; }
            set
            {
                _deleteFailedJobs = value;
                _isDefault = false;
            }
        }
        public TimeSpan purgeRetentionAge
        {
            get { return _purgeRetentionAge; }
            set
            {
                _purgeRetentionAge = value;
                _isDefault = false;
            }
        }
        public bool IsDefault
        {
             get { return _isDefault; }
        }

        public AutomaticDeletionParams()
        {
            _deleteStartTime = TimeSpan.Zero;
            _deletePause = TimeSpan.FromSeconds(1);
            _deletePeriod = TimeSpan.FromHours(1);
            // Both age fields start at TimeSpan.MaxValue, the largest value a TimeSpan can hold.
            _deleteAge = TimeSpan.MaxValue;
            _deleteFailedJobs = false;
            _purgeRetentionAge = TimeSpan.MaxValue;
            _isDefault = true;
        }

        /// <summary>
        /// Writes the fields directly rather than through the properties, then marks the object
        /// non-default. Passing exactly the parameterless defaults (Zero, 1 s, 1 h, MaxValue,
        /// false, MaxValue) still yields IsDefault false.
        /// </summary>
        public AutomaticDeletionParams(TimeSpan deleteStartTime, TimeSpan deletePause, TimeSpan deletePeriod, TimeSpan deleteAge, bool deleteFailedJobs, TimeSpan purgeRetentionAge)
        {
            _deleteStartTime = deleteStartTime;
            _deletePause = deletePause;
            _deletePeriod = deletePeriod;
            _deleteAge = deleteAge;
            _deleteFailedJobs = deleteFailedJobs;
            _purgeRetentionAge = purgeRetentionAge;
            _isDefault = false;
        }
    }
}
