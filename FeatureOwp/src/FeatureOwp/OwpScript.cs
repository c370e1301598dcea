/*
 * Provides an abstract base for a feature script that reads and writes a four-byte password on a
 * network node. ReadPassword and WritePassword clear the password table, then hand the subclass's
 * read or write operation to QueueAction along with the feature key, the direction and the node.
 * Subclasses implement the device-specific steps and add results with StorePasswordData.
 */
using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using Utility;
using ConversionWrapper;
using NetworkLayout;


namespace FeatureOwp
{
    public abstract class OwpScript : FeatureScript
    {
        protected abstract void ReadPasswordData( NetworkNode node );

        protected abstract void WritePasswordData( byte[] password, NetworkNode node, bool allowEnabledWrite );

        protected abstract void HandlePasswordData( CommunicationMessage message );


        /// <summary>
        /// The password table is registered under the password key here, so every later FeatureData
        /// lookup by that key depends on this constructor having run.
        /// </summary>
        protected OwpScript( ICommunicationManager commManager )
            : base( commManager )
        {
            DataTable pwdTable = new DataTable( FeatureSet.Owp.Password );
            pwdTable.Columns.Add( FeatureSet.Owp.Password, typeof( string ) );

            FeatureData.Add( FeatureSet.Owp.Password, pwdTable );
        }

        public void ReadPassword( NetworkNode node )
        {
            // Clearing first leaves only rows added after this request in the table.
            FeatureData[FeatureSet.Owp.Password].Clear();
            QueueAction( () => ReadPasswordData( node ), FeatureSet.Owp.Password, ReadWriteStatus.Read, node );
        }

        public void WritePassword( byte[] password, NetworkNode node, bool allowEnabledWrite )
        {
            FeatureData[FeatureSet.Owp.Password].Clear();
            QueueAction( () => WritePasswordData( password, node, allowEnabledWrite ), FeatureSet.Owp.Password, ReadWriteStatus.Write, node );
        }

        protected void StorePasswordData( uint password )
        {
            FeatureData[FeatureSet.Owp.Password].Rows.Add( password );
        }

        protected void WritePasswordValues( byte[] password, NetworkNode node, ushort pwdMemorybank, byte pwdAddress )
        {
            // A password must be exactly four bytes, and both the all-0xFF and the all-zero
            // patterns are rejected. For example, {0,0,0,0} throws before any bank is touched.
            if( password.Length != 4 )
                throw new ArgumentException( Strings.DisplayText7 );

            if( password[0] == 0xFF &&
            password[1] == 0xFF &&
            password[2] == 0xFF &&
            password[3] == 0xFF )
                throw new ArgumentException( Strings.DisplayText4 );

            if( password[0] == 0 &&
            password[1] == 0 &&
            password[2] == 0 &&
            password[3] == 0 )
                throw new ArgumentException( Strings.DisplayText3 );

            // The write is bracketed by unlocking and then locking the same memory bank.
            UnlockMemoryBank( pwdMemorybank, node );
            WriteMemoryBank( pwdMemorybank, pwdAddress, password, node );
            LockMemoryBank( pwdMemorybank, node );
        }
    }
}
