/*
 * Checks two utility rules: a remembered password survives an encrypt/decrypt round trip without
 * appearing in plain form, and LockableCollection reports a batched or wholesale change as one
 * Reset.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using SELREREX.Utility.Common;
using Xunit;

namespace SELREREX.Tests
{
    /// <summary>
    /// The rules of SELREREX.Utility that remembered passwords and the quote and order lists rest on.
    /// </summary>
    public class UtilityTests
    {
        [Fact]
        public void RememberedPasswordIsStoredEncryptedAndReadBack()
        {
            string stored = DesEncrypt.GetEncryptPwd("pa55word");

            Assert.NotEqual("pa55word", stored);
            Assert.DoesNotContain("pa55word", stored);
            Assert.Equal("pa55word", DesEncrypt.GetDecryptPwd(stored));
            // The empty string must also round-trip back to empty.
            Assert.Equal(string.Empty, DesEncrypt.GetDecryptPwd(DesEncrypt.GetEncryptPwd(string.Empty)));
        }

        [Fact]
        public void BatchedUpdateRaisesOneReset()
        {
            LockableCollection<int> list = new LockableCollection<int>() { 1, 2 };
            List<NotifyCollectionChangedAction> events = new List<NotifyCollectionChangedAction>();
            list.CollectionChanged += (s, e) => events.Add(e.Action);

            // Between BeginUpdate and EndUpdate, the Add, RemoveAt and Insert raise no events;
            // EndUpdate raises one Reset and Assign another, so exactly two events arrive.
            list.BeginUpdate();
            list.Add(3);
            list.RemoveAt(0);
            list.Insert(0, 9);
            list.EndUpdate();
            list.Assign(new[] { 5, 6 });

            Assert.Equal(new[] { NotifyCollectionChangedAction.Reset, NotifyCollectionChangedAction.Reset }, events.ToArray());
            Assert.Equal(new[] { 5, 6 }, list);
        }
    }
}
