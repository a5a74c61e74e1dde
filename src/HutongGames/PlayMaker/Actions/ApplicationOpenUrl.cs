/*
 * Opens the given URL through Application.OpenURL when its PlayMaker state is entered, then
 * finishes at once.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory(ActionCategory.Application)]
    [Tooltip("Open a Url link in the browser")]
    public class ApplicationOpenUrl : FsmStateAction
    {
        [RequiredField]
        public FsmString url;

        public override void Reset()
        {
            url = string.Empty;
        }

        public override void OnEnter()
        {
            Application.OpenURL(url.Value);
            Finish();
        }
    }
}
