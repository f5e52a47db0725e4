namespace CppBllWrapper
{
    using CppBllWrapper.FutureBiz;
    using System.Collections.Generic;

    /// <summary>
    /// Turns held positions into the orders that cover, reverse or resize them.
    /// </summary>
    public interface IAdjustPositionClr
    {
        List<PlaceOrder> ComputeOrderForCover(List<AdjustParam> adjustParams);
        List<PlaceOrder> ComputeOrderForReverse(List<AdjustParam> adjustParams);
        List<PlaceOrder> PositionToOrderByLever(List<AdjustParam> adjustParams, float lever);
        /// <summary>
        /// A ratio above zero adds to the positions, below zero reduces them.
        /// </summary>
        List<PlaceOrder> PositionsToOrdersByRatio(List<AdjustParam> adjustParams, float ratio);
    }
}
