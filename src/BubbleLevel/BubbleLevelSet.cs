/*
 * A BepInEx plugin that, on Awake, applies the Harmony patches in its assembly and registers its
 * own folder with OtherLoader for direct loading, plus Unity components for bubble-level sights.
 * Each level component reads a roll angle every frame or physics step, from the root mount of the
 * attached part when it is mounted or else from a transform. It folds that angle from 0..360 into
 * a signed range and moves or rotates its bubble object from it. CosineMount pins a wheel's x
 * Euler angle each physics step.
 */
using System;
using System.Reflection;
using HarmonyLib;
using BepInEx;
using UnityEngine;
using OtherLoader;
using System.IO;

namespace RalvaRix.BubbleLevelSet
{
    [BepInPlugin("RalvaRix.BubbleLevelSet", "BubbleLevelSet", "1.0.0")]
    public class BubbleLevelSetPlugin : BaseUnityPlugin
    {
        /// <summary>
        /// Folder of the plugin DLL, computed once when the type loads; OtherLoader loads from it.
        /// </summary>
        static readonly string BasePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        /// <summary>
        /// Hides BaseUnityPlugin.Logger so static code can log; it stays null until Awake runs.
        /// </summary>
        internal new static BepInEx.Logging.ManualLogSource Logger;

        private void Awake()
        {
            Logger = base.Logger;

            LoadAssets();
        }

        private void LoadAssets()
        {
            // PatchAll scans only this assembly, and it runs before asset registration.
            new Harmony("RalvaRix.BubbleLevelSet").PatchAll(Assembly.GetExecutingAssembly());
            OtherLoader.OtherLoader.RegisterDirectLoad(BasePath, "RalvaRix.BubbleLevelSet", "", "", "fenrerio-bubblelevel", "");
        }

    }

    public class BubbleLevel : MonoBehaviour
    {
        public GameObject baseObject;
        public MetalPart attachment;
        public GameObject level_bubble;

        public BubbleLevel()
        {
            baseObject = null;
            attachment = null;
            level_bubble = null;
        }



        void Start()
        {


        }

        void Update()
        {
            float ang_roll;
            if ((attachment != null) && (attachment.curMount != null))
            {
                ang_roll = attachment.curMount.GetRootMount().transform.eulerAngles.z;
                // Folds Unity's 0..360 reading into a signed tilt, e.g. 350 becomes -10; exactly
                // 180 or 360 stays unchanged.
                if (180f < ang_roll && ang_roll < 360f)
                    ang_roll -= 360f;

                // The sign is flipped only for the mounted source.
                ang_roll = -ang_roll;
            }
            else
            {
                // With no attachment or no mount, baseObject must be assigned.
                ang_roll = baseObject.transform.eulerAngles.z;
                if (180f < ang_roll && ang_roll < 360f)
                    ang_roll -= 360f;
            }

            Vector3 bub_local = level_bubble.transform.localPosition;

            // Eight degrees of roll span one unit of offset: roll 2 gives -0.0084+0.25=0.2416, and
            // any roll past about ±2.7 hits the ±0.33 clamp.
            bub_local.x = Mathf.Clamp(-0.0084f + (ang_roll / 8f), -0.33f, 0.33f);

            level_bubble.transform.localPosition = bub_local;

        }






    }

    public class BubbleLevelMount : MonoBehaviour
    {
        public GameObject baseObject;
        public MetalPart attachment;
        public GameObject level_bubble;
        public Transform customPivot;

        public BubbleLevelMount()
        {
            baseObject = null;
            attachment = null;
            level_bubble = null;
        }



        void Start()
        {


        }

        void FixedUpdate()
        {
            float ang_base, ang_roll;



            // The bubble's own local y rotation, folded in both branches and negated below, acts
            // as its current deflection.
            ang_base = level_bubble.transform.localEulerAngles.y;

            if ((attachment != null) && (attachment.curMount != null))
            {
                ang_roll = attachment.curMount.GetRootMount().transform.eulerAngles.z;
                if (180f < ang_roll && ang_roll < 360f)
                    ang_roll -= 360f;

                if (180f < ang_base && ang_base < 360f)
                    ang_base -= 360f;

                ang_roll = -ang_roll;
            }
            else {
                // This branch reads attachment.transform, so attachment must be set.
                ang_roll = attachment.transform.eulerAngles.z;
                if (180f < ang_roll && ang_roll < 360f)
                    ang_roll -= 360f;

                if (180f < ang_base && ang_base < 360f)
                    ang_base -= 360f;

            }

            ang_base = -ang_base;

            // Roll is weighted three to one against deflection, e.g. roll 2 and deflection 1 give
            // 5 degrees per second before the ±25 clamp.
            float speed_c = 3f * ang_roll - ang_base;



            speed_c = Mathf.Clamp(speed_c, -25f, 25f);

            // Within about ±6.3 the bubble turns freely; between 5.8 and 6.3 the rate is scaled by
            // (7-|deflection|)*0.3, e.g. 6 gives 0.3.
            if ((ang_base < 6.301f) && (ang_base > -6.301f))
            {
                if ((ang_base < 6.3f) && (ang_base > 5.8f))
                    speed_c *= (7f - ang_base) * 0.3f;
                else if ((ang_base > -6.3f) && (ang_base < -5.8f))
                    speed_c *= (7f + ang_base) * 0.3f;

                level_bubble.transform.RotateAround(customPivot.position, Vector3.forward, speed_c * Time.deltaTime);
            }
            else if (ang_base >= 6.3f)
            {
                // Past the limit the bubble turns back toward centre at 2% of the rate's
                // magnitude.
                level_bubble.transform.RotateAround(customPivot.position, Vector3.forward, -0.02f * Math.Abs(speed_c) * Time.deltaTime);
            }
            else if (ang_base <= -6.3f)
            {
                level_bubble.transform.RotateAround(customPivot.position, Vector3.forward, 0.02f * Math.Abs(speed_c) * Time.deltaTime);
            }

        }
    }

    public class BubbleLevelMountTest : MonoBehaviour
    {
        public GameObject baseObject;
        public MetalPart attachment;
        public GameObject level_bubble;
        public Transform customPivot;

        public BubbleLevelMountTest()
        {
            baseObject = null;
            attachment = null;
            level_bubble = null;
        }



        void Start()
        {


        }

        void FixedUpdate()
        {
            float ang_base, ang_roll, position_err;



            // Deflection is world z offset by 180, and position_err is the x offset from the
            // 0.000215 rest point.
            ang_base = level_bubble.transform.eulerAngles.z - 180f;
            position_err = level_bubble.transform.localPosition.x - 0.000215f;

            if ((attachment != null) && (attachment.curMount != null))
            {
                ang_roll = attachment.curMount.GetRootMount().transform.eulerAngles.z;
                if (180f < ang_roll && ang_roll < 360f)
                    ang_roll -= 360f;

                if (180f < ang_base && ang_base < 360f)
                    ang_base -= 360f;

                ang_roll = -ang_roll;
            }
            else {
                ang_roll = attachment.transform.eulerAngles.z;
                if (180f < ang_roll && ang_roll < 360f)
                    ang_roll -= 360f;

                if (180f < ang_base && ang_base < 360f)
                    ang_base -= 360f;

            }

            ang_base = -ang_base;

            float speed_c = 4f * ang_roll - ang_base;
            
            // Once the bubble is past ±0.000032 and still moving outward, the rate is scaled by
            // (0.000034-|err|)*20000, e.g. 0.000033 gives 0.02; beyond 0.000034 the factor turns
            // negative and reverses it.
            if ((position_err > 0.000032f) && (speed_c > 0))
                speed_c *= ((0.34f * 0.0001f) - position_err) * 20000f;
            else if ((position_err < -0.000032f) && (speed_c < 0))
                speed_c *= (position_err + (0.34f * 0.0001f)) * 20000f;

            // Rates of 0.01 or less are skipped; rotation is about the bubble's negated forward
            // axis.
            if (Math.Abs(speed_c) > 0.01f)
                level_bubble.transform.RotateAround(customPivot.position, -level_bubble.transform.forward, speed_c * Time.deltaTime);

        }
    }

    public class CosineMount : MonoBehaviour
    {
        public GameObject wheel;

        public CosineMount()
        {
            wheel = null;

        }

        void Start()
        {


        }

        void FixedUpdate()
        {
            // Keeps the wheel's y and z angles while forcing x to -90 every physics step.
            Vector3 ang = wheel.transform.eulerAngles;

            ang.x = -90f;

            wheel.transform.eulerAngles = ang;
        }
    }



    
}
