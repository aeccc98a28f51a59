/*
 * Runs a three-step tutorial in which each step advances on time. Step 0 also needs a touch after
 * Init clears the flag. Steps 0, 1 and 2 wait at least 3, 3 and 5 seconds.
 */
namespace LaserLightPanic
{
    public class Tutorial : TutorialController
    {
        private bool moved;

        protected override void Init()
        {
            moved = false;
        }
        protected override void DoStep()
        {
            switch (currentStep)
            {
                case 0:
                    ProcessTouches();
                    if (timeThisStep > 3f && moved)
                    {
                        NextStep();
                    }
                    break;
                case 1:
                    if (timeThisStep > 3f)
                    {
                        NextStep();
                    }
                    break;
                case 2:
                    if (timeThisStep > 5f)
                    {
                        NextStep();
                    }
                    break;
            }
        }

        protected override void OnTouchAnywhere(TouchInfo info)
        {
            // The flag is set only during step 0, because no later step checks it.
            if (currentStep == 0)
            {
                moved = true;
            }
        }
    }
}
