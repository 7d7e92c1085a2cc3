namespace EVP
{
    /// <summary>
    /// Temporary data for each vehicle wheel.
    /// </summary>
    public class WheelAudioData
    {
        public float lastDownforce;
        public float lastWheelBumpTime;
    }
}
