// Stand-in for the vehicle-physics package (namespace EVP): a plain kinematic drive from the input values,
// the input component that hands them over each frame, a following camera and the view and damage settings.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        public float maxSpeed = 12f, acceleration = 8f, brakeDeceleration = 20f, steerRate = 60f;
        public float throttleInput, brakeInput, steerInput;
        public float speed;

        /// <summary>
        /// This stub moves the transform directly from speed and yaw and ignores the Rigidbody
        /// except for FreezeAll, unlike the package's controller, which drives the vehicle through
        /// physics on its wheels.
        /// </summary>
        void Update()
        {
            Rigidbody body = GetComponent<Rigidbody>();
            if (body != null && body.constraints == RigidbodyConstraints.FreezeAll)
            {
                speed = 0;
                return;
            }
            float throttle = Mathf.Clamp(throttleInput, -1, 1);
            speed = brakeInput > 0
                ? Mathf.MoveTowards(speed, 0, brakeDeceleration * Mathf.Clamp01(brakeInput) * Time.deltaTime)
                : Mathf.MoveTowards(speed, throttle * maxSpeed, acceleration * Time.deltaTime);
            float yaw = transform.eulerAngles.y + Mathf.Clamp(steerInput, -1, 1) * steerRate * Time.deltaTime * (speed / maxSpeed);
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, yaw, transform.eulerAngles.z);
            double radians = yaw * System.Math.PI / 180;
            transform.position = transform.position + new Vector3((float)System.Math.Sin(radians), 0, (float)System.Math.Cos(radians)) * (speed * Time.deltaTime);
        }
    }

    public class VehicleStandardInput : MonoBehaviour
    {
        public VehicleController target;
        public float ForwardValue, ReverseValue, BrakeValue, SteerValue;

        VehicleController driven;

        void Update()
        {
            // A vehicle that is no longer the target gets no input and rolls to a stop.
            if (driven != null && driven != target)
                driven.throttleInput = driven.steerInput = 0;
            driven = target;
            if (target == null) return;
            target.throttleInput = Mathf.Clamp01(ForwardValue) - Mathf.Clamp01(ReverseValue);
            target.brakeInput = BrakeValue;
            target.steerInput = SteerValue;
        }
    }

    public class VehicleCameraController : MonoBehaviour
    {
        public enum Mode { SmoothFollow, MouseOrbit }

        public class SmoothFollowSettings { public float distance = 10, height = 5, rotationDamping = 3; }
        public class OrbitSettings { public float distance = 10, minDistance = 3, minVerticalAngle = -20; }

        public Mode mode;
        public Transform target;
        public Transform targetFixedPosition;
        public SmoothFollowSettings smoothFollowSettings = new SmoothFollowSettings();
        public OrbitSettings orbitSettings = new OrbitSettings();
        GameObject viewFrame;

        public void InitializeMouseOrbit() { }
        public void ResetCamera() { Update(); }
        public void SmoothFollowCamera(GameObject frame) { viewFrame = frame; }

        void Update()
        {
            if (target == null) return;
            float distance = mode == Mode.SmoothFollow ? smoothFollowSettings.distance : orbitSettings.distance;
            transform.position = target.position + new Vector3(0, smoothFollowSettings.height, -distance);
        }
    }

    public class VehicleViewConfig : MonoBehaviour
    {
        public Transform lookAtPoint;
        public Transform driverView;
        public float viewDistance = 10, viewHeight = 3.5f, viewDamping = 3, viewMinDistance = 3.8f, viewMinHeight;
    }

    /// <summary>No mesh to deform: keeps the crusher it is fed to and its centre point.</summary>
    public class VehicleDamage : MonoBehaviour
    {
        public Transform CentrePoint;
        public GameObject m_crusher;
    }
}
