// Stand-in for the vehicle-physics package's damage component: there are no meshes here to deform or
// restore, so a repair is only printed.
using UnityEngine;

namespace EVP
{
    public class VehicleDamage : MonoBehaviour
    {
        public void Repair()
        {
            Debug.Log("Vehicle repaired");
        }
    }
}
