using GalneLor.Datenbank;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

#nullable disable

namespace GalneLor.Utilities.Datenbank.MigrationsCore.Applikation
{
    /// <summary>
    /// This migration makes no schema change. It exists so that the current state of the entities
    /// is recorded once in the application snapshot.
    /// </summary>
    internal class AOApplikationContextUpdate_1003 : Migration
    {
        #region Method

        /// <summary>
        /// Methode für die Migrationsklasse für die Anpassung der DBContext-Erzeugung Applikation        
        /// Diese Migration ist leer, da sie nur dafür verwendet wird, den letzten Stand der Entitäten 
        /// im Applikation-Snapshot abzulegen. Dies ist nur einmalig nach der Anpassung der Entitäten notwendig
        /// Version 2 von 2025-03-22
        /// <see cref="AOApplikationContextCore"/>        
        /// </summary>
        public void Up()
        {
            MigrationBuilder lobjMigrationBuilder = AODBToolsCore.GetMigrationBuilderMandantDB();

            // The override adds no operations, so this call leaves the database unchanged.
            Up(lobjMigrationBuilder);
        }

        /// <summary>
        /// Die Migration wird beim Snapshot nicht aufgerufen, es ist also kein Code notwendig
        /// </summary>
        /// <param name="pMigrationBuilder"></param>
        protected override void Up(MigrationBuilder pMigrationBuilder)
        {
            //Der Code ist leer
        }

        #endregion Method
    }
}
