/*
 * Holds a set of masked sprites and answers count, hit tests, clipping to a rectangle and lookup
 * by point; edits go through transactional counterparts created by CreateTransactional and handed
 * back to Commit.
 */
using System;
using System.Drawing;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    public interface IMaskedSpriteHost
    {
        int Count { get; }

        IMaskedSprite[] Sprites { get; }

        bool HitTest(Point position);

        IMaskedSprite[] Clip(Rectangle clip);

        IMaskedSprite Get(Point position);

        ITransactionalMaskedSprite[] CreateTransactional(IMaskedSprite[] targets);

        void Commit(ITransactionalMaskedSprite[] targets);

        event EventHandler Changed;
    }
}
