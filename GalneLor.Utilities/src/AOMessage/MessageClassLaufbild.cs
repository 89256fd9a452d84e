namespace GalneLor.Utilities.AOMessage
{
    /// <summary>
    /// Sendet die aktuell gewaehlte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedRowAHVALVUCVersicherungenViewMessage
    {
        /// <summary>
        /// The constructor performs no range check, so a negative index or one past the last row
        /// reaches the receiver unchanged.
        /// </summary>
        public SetFocusedRowAHVALVUCVersicherungenViewMessage(int pIndex)
        {
            // The doubled semicolon is an empty statement and has no effect; removing it changes
            // nothing.
            Index = pIndex; ;
        }
        /// <summary>
        /// Index stays settable after construction, so a receiver that changes it alters the value
        /// every later handler of the same instance sees.
        /// </summary>
        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewaehlte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedRowFAKUCVersicherungenViewMessage
    {
        /// <summary>
        /// Same shape as the AHVALV message, but it is a separate type, so only handlers registered
        /// for this FAK type receive it.
        /// </summary>
        public SetFocusedRowFAKUCVersicherungenViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewaehlte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedRowUVGUCVersicherungenViewMessage
    {
        /// <summary>
        /// The UVG grid gets its own type so that focusing one insurance grid never moves the row
        /// in another.
        /// </summary>
        public SetFocusedRowUVGUCVersicherungenViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewaehlte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedRowUVGZUCVersicherungenViewMessage
    {
        /// <summary>
        /// UVGZ has its own message type, distinct from UVG, even though the payload is identical.
        /// </summary>
        public SetFocusedRowUVGZUCVersicherungenViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewaehlte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedRowKTGUCVersicherungenViewMessage
    {
        /// <summary>
        /// The payload is the row index only, with no record key, so the row it names depends on
        /// the grid's current sort and filter.
        /// </summary>
        public SetFocusedRowKTGUCVersicherungenViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewaehlte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedRowBVGUCVersicherungenViewMessage
    {
        /// <summary>
        /// BVG row message; because the type names the grid, sender and receiver must agree on the
        /// exact class.
        /// </summary>
        public SetFocusedRowBVGUCVersicherungenViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// The SetFocusedOnGrid types are separate from the SetFocusedRow types of the same grid, so
    /// the two kinds of request can be handled differently.
    /// </summary>
    public class SetFocusedOnGridAHVALVRowUCVersicherungenViewMessage
    {
        public SetFocusedOnGridAHVALVRowUCVersicherungenViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// The FAK counterpart carries the same single index and, like it, no validation.
    /// </summary>
    public class SetFocusedOnGridFAKRowUCVersicherungenViewMessage
    {
        public SetFocusedOnGridFAKRowUCVersicherungenViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// UVG focus-on-grid message; any int, including negative values, is accepted.
    /// </summary>
    public class SetFocusedOnGridUVGRowUCVersicherungenViewMessage
    {
        public SetFocusedOnGridUVGRowUCVersicherungenViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// UVGZ focus-on-grid message, kept distinct from the UVG one.
    /// </summary>
    public class SetFocusedOnGridUVGZRowUCVersicherungenViewMessage
    {
        public SetFocusedOnGridUVGZRowUCVersicherungenViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// KTG focus-on-grid message with the same index-only payload.
    /// </summary>
    public class SetFocusedOnGridKTGRowUCVersicherungenViewMessage
    {
        public SetFocusedOnGridKTGRowUCVersicherungenViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// BVG focus-on-grid message for the overview view, not the detail view.
    /// </summary>
    public class SetFocusedOnGridBVGRowUCVersicherungenViewMessage
    {
        public SetFocusedOnGridBVGRowUCVersicherungenViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// Tabelle UCVersicherungDetailView wenn in die Grids positioniert wird
    /// </summary>
    public class SetFocusedOnGridFAKAnsatzRowUCVersicherungDetailViewMessage
    {
        /// <summary>
        /// The detail view uses its own types, so focus messages for the overview and the detail
        /// view never cross.
        /// </summary>
        public SetFocusedOnGridFAKAnsatzRowUCVersicherungDetailViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// Tabelle UCVersicherungDetailVie - Row > Message senden > Editor-Injection
    /// </summary>
    public class SetFocusedRowFAKAnsatzUCVersicherungDetailViewMessage
    {
        /// <summary>
        /// Counterpart that sends the focused FAK rate row; the index refers to the detail view's
        /// grid.
        /// </summary>
        public SetFocusedRowFAKAnsatzUCVersicherungDetailViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
    /// <summary>
    /// Tabelle UCVersicherungDetailView wenn in die Grids positioniert wird
    /// </summary>
    public class SetFocusedOnGridUVGRowUCVersicherungDetailViewMessage
    {
        /// <summary>
        /// UVG grid in the detail view; the same index means a different row here than in the
        /// overview.
        /// </summary>
        public SetFocusedOnGridUVGRowUCVersicherungDetailViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// Tabelle UCVersicherungDetailVie - Row > Message senden > Editor-Injection
    /// </summary>
    public class SetFocusedRowUVGUCVersicherungDetailViewMessage
    {
        /// <summary>
        /// Sends the focused UVG detail row; the payload is the index only.
        /// </summary>
        public SetFocusedRowUVGUCVersicherungDetailViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
    /// <summary>
    /// Tabelle UCVersicherungDetailView wenn in die Grids positioniert wird
    /// </summary>
    public class SetFocusedOnGridUVGZRowUCVersicherungDetailViewMessage
    {
        /// <summary>
        /// UVGZ grid of the detail view.
        /// </summary>
        public SetFocusedOnGridUVGZRowUCVersicherungDetailViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// Tabelle UCVersicherungDetailVie - Row > Message senden > Editor-Injection
    /// </summary>
    public class SetFocusedRowUVGZUCVersicherungDetailViewMessage
    {
        /// <summary>
        /// Sends the focused UVGZ detail row.
        /// </summary>
        public SetFocusedRowUVGZUCVersicherungDetailViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
    /// <summary>
    /// Tabelle UCVersicherungDetailView wenn in die Grids positioniert wird
    /// </summary>
    public class SetFocusedOnGridKTGRowUCVersicherungDetailViewMessage
    {
        /// <summary>
        /// KTG grid of the detail view.
        /// </summary>
        public SetFocusedOnGridKTGRowUCVersicherungDetailViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// Tabelle UCVersicherungDetailVie - Row > Message senden > Editor-Injection
    /// </summary>
    public class SetFocusedRowKTGUCVersicherungDetailViewMessage
    {
        /// <summary>
        /// Sends the focused KTG detail row.
        /// </summary>
        public SetFocusedRowKTGUCVersicherungDetailViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
    /// <summary>
    /// Tabelle UCVersicherungDetailView wenn in die Grids positioniert wird
    /// </summary>
    public class SetFocusedOnGridBVGRowUCVersicherungDetailViewMessage
    {
        /// <summary>
        /// BVG grid of the detail view; this is separate from the two gender-specific BVG tables
        /// below.
        /// </summary>
        public SetFocusedOnGridBVGRowUCVersicherungDetailViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// Tabelle UCVersicherungDetailVie - Row > Message senden > Editor-Injection
    /// </summary>
    public class SetFocusedRowBVGUCVersicherungDetailViewMessage
    {
        /// <summary>
        /// Sends the focused BVG detail row.
        /// </summary>
        public SetFocusedRowBVGUCVersicherungDetailViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
    /// <summary>
    /// Tabelle UCVersicherungDetailView - BVGTarifApi wenn in die Grids positioniert wird
    /// </summary>
    public class SetFocusedOnGridBVGRowUCVersicherungDetailBVGMannViewMessage
    {
        /// <summary>
        /// The Mann and Frau BVG tables each have their own type, so positioning one table leaves
        /// the other unchanged.
        /// </summary>
        public SetFocusedOnGridBVGRowUCVersicherungDetailBVGMannViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// Tabelle UCVersicherungDetailView - BVGTarifApi wenn in die Grids positioniert wird
    /// </summary>
    public class SetFocusedOnGridBVGRowUCVersicherungDetailBVGFrauViewMessage
    {
        /// <summary>
        /// Frau counterpart to the Mann message; its index refers only to that table.
        /// </summary>
        public SetFocusedOnGridBVGRowUCVersicherungDetailBVGFrauViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewählte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedOnGridRowUCMitarbeiterstammViewModelMessage
    {
        /// <summary>
        /// Although the name ends in ViewModel, only the index is sent, and which side subscribes
        /// is set by registration.
        /// </summary>
        public SetFocusedOnGridRowUCMitarbeiterstammViewModelMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewählte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedRowUCMitarbeiterstammViewModelMessage
    {
        /// <summary>
        /// Row-focus counterpart for the same employee grid.
        /// </summary>
        public SetFocusedRowUCMitarbeiterstammViewModelMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
    /// <summary>
    /// WIMitarbeiter - Detail - Auszahlung SetFocusedOnGridAuszahlungRow
    /// </summary>
    public class SetFocusedOnGridAuszahlungRowWIMitarbeiterDetailViewMessage
    {
        /// <summary>
        /// Payout grid in the employee detail wizard.
        /// </summary>
        public SetFocusedOnGridAuszahlungRowWIMitarbeiterDetailViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewaehlte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedRowGridAuszahlungWIMitarbeiterDetailViewMessage
    {
        /// <summary>
        /// Sends the focused payout row.
        /// </summary>
        public SetFocusedRowGridAuszahlungWIMitarbeiterDetailViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// WIMitarbeiter - Detail - Kind SetFocusedOnGridKindRow
    /// </summary>
    public class SetFocusedOnGridKindRowWIMitarbeiterDetailViewMessage
    {
        /// <summary>
        /// Children grid in the employee detail wizard.
        /// </summary>
        public SetFocusedOnGridKindRowWIMitarbeiterDetailViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewaehlte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedRowGridKindWIMitarbeiterDetailViewMessage
    {
        /// <summary>
        /// Sends the focused child row.
        /// </summary>
        public SetFocusedRowGridKindWIMitarbeiterDetailViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// WIMitarbeiter - Detail - Vorschuss SetFocusedOnGridVorschussRow
    /// </summary>
    public class SetFocusedOnGridVorschussRowWIMitarbeiterDetailViewMessage
    {
        /// <summary>
        /// Advance grid in the employee detail wizard.
        /// </summary>
        public SetFocusedOnGridVorschussRowWIMitarbeiterDetailViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewaehlte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedRowGridVorschussWIMitarbeiterDetailViewMessage
    {
        /// <summary>
        /// Sends the focused advance row.
        /// </summary>
        public SetFocusedRowGridVorschussWIMitarbeiterDetailViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// WIMitarbeiter - Detail - EinAustritt SetFocusedOnGridEinAustrittRow
    /// </summary>
    public class SetFocusedOnGridEinAustrittRowWIMitarbeiterDetailViewMessage
    {
        /// <summary>
        /// Entry and exit grid in the employee detail wizard.
        /// </summary>
        public SetFocusedOnGridEinAustrittRowWIMitarbeiterDetailViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewaehlte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedRowGridEinAustrittWIMitarbeiterDetailViewMessage
    {
        /// <summary>
        /// Sends the focused entry or exit row.
        /// </summary>
        public SetFocusedRowGridEinAustrittWIMitarbeiterDetailViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// WIMitarbeiter - Detail - Aufgabe SetFocusedOnGridAufgabeRow
    /// </summary>
    public class SetFocusedOnGridAufgabeRowWIMitarbeiterDetailViewMessage
    {
        /// <summary>
        /// Task grid in the employee detail wizard.
        /// </summary>
        public SetFocusedOnGridAufgabeRowWIMitarbeiterDetailViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewaehlte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedRowGridAufgabeWIMitarbeiterDetailViewMessage
    {
        /// <summary>
        /// Sends the focused task row.
        /// </summary>
        public SetFocusedRowGridAufgabeWIMitarbeiterDetailViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// WIMitarbeiter - Detail - Lohnart SetFocusedOnGridLohnartRow
    /// </summary>
    public class SetFocusedOnGridLohnartRowWIMitarbeiterDetailViewMessage
    {
        /// <summary>
        /// Wage type grid; unlike the other detail grids, it has no matching SetFocusedRow type
        /// here.
        /// </summary>
        public SetFocusedOnGridLohnartRowWIMitarbeiterDetailViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewählte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedOnGridRowUCLohnverarbeitungViewMessage
    {
        /// <summary>
        /// Focus-on-grid message for the payroll processing view.
        /// </summary>
        public SetFocusedOnGridRowUCLohnverarbeitungViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewählte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedRowUCLohnverarbeitungViewMessage
    {
        /// <summary>
        /// Row-focus message for the payroll processing view.
        /// </summary>
        public SetFocusedRowUCLohnverarbeitungViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
    /// <summary>
    /// Wizard step for pay after exit; the index is taken as sent.
    /// </summary>
    public class SetFocusedRowUCLohnlaufAssistentLohnNachAustrittViewMessage
    {
        public SetFocusedRowUCLohnlaufAssistentLohnNachAustrittViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
    /// <summary>
    /// Positioniert Auf dem Lohn
    /// </summary>
    public class SetFocusedRowUCLohndatenViewMessage
    {
        /// <summary>
        /// Positions on a wage row in the wage data view.
        /// </summary>
        public SetFocusedRowUCLohndatenViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
    /// <summary>
    /// Positioniert Auf dem Lohn im Wizard
    /// </summary>
    public class SetFocusedRowUCLohndatenViewWizardMessage
    {
        /// <summary>
        /// The wizard has a separate type, so that the wage data view outside the wizard does not
        /// react.
        /// </summary>
        public SetFocusedRowUCLohndatenViewWizardMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
    /// <summary>
    /// Positioniert Auf dem Lohn NachAustritt
    /// </summary>
    public class SetFocusedRowUCLohnNachAustrittMitarbeiterViewMessage
    {
        /// <summary>
        /// Positions on the row in the view for pay after exit.
        /// </summary>
        public SetFocusedRowUCLohnNachAustrittMitarbeiterViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
    /// <summary>
    /// Message wenn die entsprechende Zeile mit dem focus nach UITaskOK geaendert worden ist
    /// </summary>
    public class RefreshFocusedRowUCLohnNachAustrittMitarbeiterViewMessage
    {
        /// <summary>
        /// Carries no data; the type alone is the signal to refresh the focused row.
        /// </summary>
        public RefreshFocusedRowUCLohnNachAustrittMitarbeiterViewMessage()
        {
        }
    }
}
