/*
 * Eases the transform's Z rotation toward a stored target angle every frame and reports whether it
 * is still far from that target.
 */
using UnityEngine;
using NSPlayerProfile;

namespace NSCameraManager
{
    public class clsCameraController : MonoBehaviour
    {
        private float angles;
        private float anglesLerp;

        private bool cameraIsRotating;

        private void Update()
        {
            mtdUpdateRotation();
        }

        private void mtdUpdateRotation()
        {
            // Each frame closes 7.5% of the remaining gap, so going from 0 toward 90 the angle
            // reads 6.75 after one frame.
            anglesLerp = Mathf.Lerp(anglesLerp, angles, 0.075f);

            transform.rotation = Quaternion.Euler(0, 0, anglesLerp);

            // Counts as rotating while the gap is 25 degrees or more; at 90 against 6.75 it stays
            // true.
            cameraIsRotating = !(Mathf.Abs(angles - anglesLerp) < 25);
        }

        public void mtdSetCameraRotate(Vector3 argMousePosition)
        {

        }

        public float _angles
        {
            get
            { 
                return angles;
            }
        }

        public bool _cameraIsRotating
        {
            get
            {
                return cameraIsRotating;
            }
        }


        
    }
}
