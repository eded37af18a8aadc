using System;
using System.Collections.Generic;

namespace Shared.UiLayout;

public class UiLayoutDocument
   {
   public List<UiHudDiamondLayout>? DiamondLayouts { get; set; }
   /// <summary>
   /// The camelCase policy lowercases the leading capital run, so this is read and written as
   /// "hudLayouts".
   /// </summary>
   public List<UiHudLayout>? HUDLayouts { get; set; }
   }

public class UiHudDiamondLayout
   {
   public string? Style { get; set; }
   public bool ShowButtons { get; set; }
   public bool ShowName { get; set; }
   public bool ShowLevel { get; set; }
   public bool ShowClassMark { get; set; }
   public int ButtonCount { get; set; }
   public int Size { get; set; }
   public int SpellbookRows { get; set; }
   public int[]? Colour { get; set; }
   /// <summary>
   /// When null, this is left out of the written JSON because null values are skipped.
   /// </summary>
   public List<UiHudDiamondButton>? Buttons { get; set; }
   }

public class UiHudDiamondButton
   {
      /// <summary>
      /// Buttons whose JSON omits slot or action keep these defaults.
      /// </summary>
      public UiHudDiamondSlot Slot { get; set; } = UiHudDiamondSlot.S;
      public UiHudActionId Action { get; set; } = UiHudActionId.Unknown;
   }

public class UiHudLayout
   {
   }
