/*
 * Base for screen models that show short tutorials. Each virtual method hands the tutorial type
 * straight to DM.EasyTutorialDM to check whether it is cleared, load its pages as
 * EasyTutorialInfo, mark it cleared with a completion callback, or list its asset paths.
 */
using System;
using System.Collections.Generic;

namespace Product
{
    namespace View
    {
        namespace Model
        {
            public abstract class EasyTutorialModel
            {
                protected EasyTutorialModel()
                {
                }

                public virtual bool IsClearEasyTutorial(DM.EasyTutorialType tutorialType)
                {
                    return DM.EasyTutorialDM.IsClear(tutorialType);
                }

                public virtual List<EasyTutorialInfo> GetEasyTutorial(DM.EasyTutorialType tutorialType)
                {
                    // Builds a new EasyTutorialInfo list on every call.
                    return DM.EasyTutorialDM.GetEasyTutorialInfo(tutorialType).Select(EasyTutorialInfo.Create).ToList();
                }

                public virtual void EasyTutorialClear(DM.EasyTutorialType tutorialType, Action endCallback)
                {
                    // endCallback is passed to DM.EasyTutorialDM.Clear unchanged.
                    DM.EasyTutorialDM.Clear(tutorialType, endCallback);
                }

                public virtual string[] GetEasyTutorialAssetPaths(DM.EasyTutorialType tutorialType)
                {
                    return DM.EasyTutorialDM.GetAssetPaths(tutorialType);
                }
            }
        }
    }
}
