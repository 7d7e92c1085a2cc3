using UnityEngine;

namespace EVP
{
    /// <summary>
    /// The game's pause button: each click pauses or resumes the run.
    /// </summary>
    public class VehicleManager : MonoBehaviour
    {
        public void OnPauseClick()
        {
            if (Time.timeScale > 0)
            {
                Time.timeScale = 0;
                UIManager.Instance.ShowPauseMenu();
            }
            else
            {
                Time.timeScale = 1;
                UIManager.Instance.HidePauseMenu();
            }
        }
    }
}
