/*
 * Keeps one business module per VeltaTiaModule key and drives its lifecycle. AddModule calls
 * OnBusinessAdd before storing a module, and RemoveModule calls OnBusinessRemove before dropping
 * it; modules use these hooks to subscribe to and unsubscribe from MessageCenter observers. Init
 * adds the user and video-list modules, and GetModule returns a stored module cast to the caller's
 * type.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModuleManager : SingletonWithoutMono<ModuleManager>
{
    private Dictionary<VeltaTiaModule, VeltaTiaBusinessModule> moduleDic = new Dictionary<VeltaTiaModule, VeltaTiaBusinessModule>();

    public ModuleManager()
    {
    }

    public void Init()
    {
        AddModule(VeltaTiaModule.user, new UserModule());
        AddModule(VeltaTiaModule.videoListModule, new VideoListModule());
    }

    public void Destroy()
    {
        RemoveModule(VeltaTiaModule.user);
        RemoveModule(VeltaTiaModule.videoListModule);
    }

    /// <summary>
    /// 添加模块
    /// </summary>
    public void AddModule(VeltaTiaModule moduleEnum, VeltaTiaBusinessModule business)
    {
        if (!moduleDic.ContainsKey(moduleEnum))
        {
            // OnBusinessAdd runs before the insert, so a module that throws while subscribing is
            // never stored.
            business.OnBusinessAdd();
            moduleDic.Add(moduleEnum, business);
        }
        else
        {
            Debug.LogError("This business Module already added! BusinessEnum : " + moduleEnum);
        }
    }

    /// <summary>
    /// 移除模块
    /// </summary>
    public void RemoveModule(VeltaTiaModule moduleEnum)
    {
        if (!moduleDic.ContainsKey(moduleEnum))
        {
            Debug.LogError("This business does not added! BusinessEnum : " + moduleEnum);
            // Returning early keeps OnBusinessRemove from running on a module that was never
            // added.
            return;
        }

        moduleDic[moduleEnum].OnBusinessRemove();
        moduleDic.Remove(moduleEnum);
    }

    /// <summary>
    /// 获取模块
    /// </summary>
    public T GetModule<T>(VeltaTiaModule moduleType) where T : VeltaTiaBusinessModule
    {
        if (moduleDic.ContainsKey(moduleType))
        {
            // The explicit cast throws InvalidCastException when T does not match the stored
            // module, for example asking for VideoListModule under the user key.
            return (T) moduleDic[moduleType];
        }
        else
        {
            Debug.LogError("Module does not exist");
            return null;
        }
    }
}
