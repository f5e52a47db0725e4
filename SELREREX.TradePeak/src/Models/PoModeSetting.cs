/*
 * Bindable one-key order settings that keep at least one of the open and cover checks enabled, and
 * derive the cover direction from the open direction. A new instance starts with both checks
 * false, because nothing sets them until a setter runs, so the at-least-one rule applies only once
 * a setter runs.
 */
using CppBllWrapper.FutureBiz;
using SELREREX.TradePeak.Entity;

namespace SELREREX.TradePeak.Models
{
    /// <summary>
    /// 一键下单设置对象
    /// </summary>
   public class PoModeSetting : ObservableEntity
    {

       #region 私有变量

       /// <summary>
       /// 开仓条件检查
       /// </summary>
       private bool enableOpenCondition;

       /// <summary>
       /// 平仓条件检查
       /// </summary>
       private bool enableCoverCondition;

       /// <summary>
       /// 开仓方向
       /// </summary>
       private Direct openDirect;
       #endregion


       #region Property
       /// <summary>
       /// 开仓条件检查
       /// </summary>
      public bool EnableOpenCondition
      {
          get
          {
              return enableOpenCondition;
          }
          set
          {
              enableOpenCondition = value;
              RaisePropertyChanged("EnableOpenCondition");

              // Example: with open on and cover off, clearing open sets cover to true. Cover's
              // setter then sees cover true and stops, so the two setters end after one hop.
              if (!enableOpenCondition && !enableCoverCondition) EnableCoverCondition = true;  //开仓平仓同时为空时，平仓到复选框必须勾选，因为要开仓平仓必须选一个
          }
      }

      /// <summary>
      /// 平仓条件检查
      /// </summary>
      public bool EnableCoverCondition
      {
          get
          {
              return enableCoverCondition;
          }
          set
          {
              enableCoverCondition = value;
              RaisePropertyChanged("EnableCoverCondition");

              // The mirror rule for the cover checkbox: clearing cover while open is already off
              // turns open back on, and open's setter then stops because cover is still false.
              if (!enableOpenCondition && !enableCoverCondition) EnableOpenCondition = true;  //开仓平仓同时为空时，开仓复选框必须勾选，因为要开仓平仓必须选一个
          }
      }

      /// <summary>
      /// 开仓方向
      /// </summary>
      public Direct OpenDirect
      {
          get
          {
              return openDirect;
          }
          set
          {
              openDirect = value;
              RaisePropertyChanged("OpenDirect");
              // CoverDirect has no field of its own, so its notice is raised here each time the
              // open direction changes.
              RaisePropertyChanged("CoverDirect");
          }
      }

      /// <summary>
      /// 平仓方向
      /// </summary>
      public Direct CoverDirect
      {
          get
          {
              // BUY maps to SELL, and every other value, SELL included, maps to BUY.
              return openDirect == Direct.BUY ? Direct.SELL : Direct.BUY;
          }
      }
      #endregion
   }
}
