    /// <summary>
    /// Forwards the current-rank request to the rank model. Data must be a boxed int, because the
    /// unboxing cast throws otherwise.
    /// </summary>
    internal class RankCommand : ILCCommand
    {
        /// <summary>
        /// 控制器事件监听函数
        /// </summary>
        /// <param name="messageName"></param>
        /// <param name="data"></param>
        public void Execute(string messageName, object data)
        {
            switch (messageName)
            {
                case "COMMAND_GET_RANK_CURRENT":
                    SingletonManager<LCModelManager>.Instance.getModel<RankModel>(LCModelType.Rank).GetRankCurrent((int)data);
                    break;

            }
        }
    }
