/*
 * Button that reports its Data to a container. AddContainer stores the container and hooks the
 * child TriggerController so that each trigger calls the container's onSelectChange with this
 * button's Data.
 */
using UnityEngine;
using UGUIExt;
using Libs.Core;
public class LCBaseButton : LCBaseUI
{
    
    public LCBaseContainer container;
 
    public virtual void AddContainer(LCBaseContainer addcontainer)
    {
        container = addcontainer;

        if (container != null)
        {
            TriggerController tc = GetComponentInChildren<TriggerController>();
            // The handler is only hooked when the listener is empty, so repeated calls never stack
            // handlers. The delegate reads the container field at trigger time.
            if (tc != null && tc.listener == null)
            {
                tc.listener += delegate()
                {
                    if (container.onSelectChange != null)
                    {
                        container.onSelectChange(Data);
                    }
                };
            }
        }
       
    }
}
