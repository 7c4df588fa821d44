/*
 * Applies one change to every box in a sequence, either marking each box completed or setting each
 * box's cross stroke color. Both methods walk the whole sequence at once and change the boxes in
 * place.
 */
using System.Collections.Generic;
using System.Drawing;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions;

public static class CrossableExtensions
{
    public static void Complete(this IEnumerable<CrossableBase> boxes)
    {
        foreach (var setter in boxes)
        {
            setter.Complete();
        }
    }

    public static void SetCrossColor(this IEnumerable<CrossableBase> boxes, Color color)
    {
        foreach (var setter in boxes)
        {
            setter.CrossStrokeColor = color;
        }
    }
}
