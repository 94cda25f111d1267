/*
 * Holds the lowest and highest sample of one run of samples.
 */
namespace AudioLoopMaker
{
    /// <summary>
    /// 区間内の最小値と最大値
    /// </summary>
    struct MinMaxPair
    {
        public float Min { get; set; }

        public float Max { get; set; }
    }
}
