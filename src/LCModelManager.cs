/*
 * Creates one model per LCModelType in Awake, and getModel returns a model cast to the caller's
 * type.
 */
using System.Collections.Generic;

public class LCModelManager : SingletonManager<LCModelManager> {
	private Dictionary<LCModelType, LCBaseModel> modelDic = new Dictionary<LCModelType, LCBaseModel>();

	void Awake()
	{
		modelDic.Add(LCModelType.Anchor, new AnchorModel());
		modelDic.Add(LCModelType.Comment, new CommentModel());
        modelDic.Add(LCModelType.Gift, new GiftModel());
		modelDic.Add(LCModelType.Rank, new RankModel());
		modelDic.Add(LCModelType.User, new UserModel());
	}

	public T getModel<T>(LCModelType modelType) where T : LCBaseModel
	{
		if (modelDic.ContainsKey(modelType))
		{
			// A T that doesn't match the stored model throws InvalidCastException. An unregistered
			// key logs an error and returns null.
			return (T)modelDic[modelType];
		}
		else
		{
			UnityEngine.Debug.LogError("model does not exist or not regist");
		}
		return null;
	}
}
