/*
 * Gives the camera a short field-of-view pulse. OnStartShake saves the current FOV, position and
 * rotation and arms two cycles of 0.15 seconds. OnUpdateShake must then be called each frame; it
 * offsets the FOV from the saved value until the time runs out. Only the FOV changes; position and
 * rotation are just stored.
 */
using UnityEngine;
using Match.CameraShake;

namespace Match
{
    public class CameraShakeSetter : ICameraShake
    {
        private Camera camera;

        public CameraShakeSetter(Camera camera)
        {
            this.camera = camera;
        }

        public float shakeTime { get; private set; }
        public float shakeCycleTime { get { return 0.15f; } }
        public float shakeIntensity { get { return 20.0f; } }
        public float originFov { get; private set; }
        public Vector3 originPosition { get; private set; }
        public Quaternion originRotation { get; private set; }

        public bool isShake
        {
            get
            {
                return shakeTime > 0.0f;
            }
        }

        public void OnStartShake()
        {
            shakeTime = shakeCycleTime * 2.0f;
            originFov = camera.fieldOfView;
            originPosition = camera.transform.position;
            originRotation = camera.transform.rotation;
        }

        public void OnUpdateShake()
        {
            if (isShake)
            {
                shakeTime -= Time.deltaTime;

                // The triangle wave peaks at 0.075; times 20, that is a 1.5 degree rise in the
                // middle of each cycle.
                float fovVal = Utility.GetFovValue(shakeTime, shakeCycleTime);
                camera.fieldOfView = originFov + (fovVal * shakeIntensity);
            }
        }
    }
}
