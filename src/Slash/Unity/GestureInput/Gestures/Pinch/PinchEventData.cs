namespace Slash.Unity.GestureInput.Gestures.Pinch
{
    using System;

    /// <summary>
    /// One pinch sample. DeltaMove is positive when the points move apart and negative when they
    /// close.
    /// </summary>
    [Serializable]
    public class PinchEventData : IGestureData
    {
        #region Public Properties

        /// <summary>
        /// Movement distance between current and previous sample (in mm).
        /// </summary>
        public float DeltaMove { get; set; }

        #endregion
    }
}
