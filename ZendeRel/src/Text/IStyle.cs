/*
 * A cloneable style whose Apply copies flagged features from a model.
 */
using System;

namespace ZendeRel.Text
{
    public interface IStyle : ICloneable
    {
        IStyle Apply(IStyle model, object flag);
    }
}
