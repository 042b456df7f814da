namespace CN.Refactor.ColorDialogLib
{
    /// <summary>
    /// Info shares value 0 with Default, so the two are indistinguishable at runtime; Wrong is 2,
    /// so numeric values don't follow declaration order.
    /// </summary>
    public enum PromptDialogTypes
    {
        /// <summary>
        /// 无明显含义，不推荐。
        /// </summary>
        Default = 0,

        /// <summary>
        /// 提示？
        /// </summary>
        Help = 1,

        /// <summary>
        /// 无明显含义，不推荐。
        /// </summary>
        Info = Default,

        /// <summary>
        /// 成功
        /// </summary>
        Success = 3,

        /// <summary>
        /// 警告
        /// </summary>
        Warning = 4,

        /// <summary>
        /// 错误
        /// </summary>
        Wrong = 2,
    }
}
