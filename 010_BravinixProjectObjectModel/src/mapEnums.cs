namespace Bravinix.ProjectObjectModel {

    // The enum half of the xsd output: member names are the project file's XML values.

    // Colour names; mapColorConvert turns them into System.Drawing colours by name.
    [System.SerializableAttribute()]
    public enum mapColors {
        Default, White, Black, DarkGray, LightGray, LightGreen, Transparent, none
    }

    [System.SerializableAttribute()]
    public enum mapAlign {
        left, center, right, Left, Center, Right, Top, Bottom
    }

    // none is 0 and the values run 0..n-1: the designer lists the operators from 1 up.
    [System.SerializableAttribute()]
    public enum mapOperators {
        none, always, never, eq, neq, gt, gteq, lt, lteq, contains, startswith, endswith, empty, notempty,
        equals, notEquals, ge, zNone
    }

    // -1 is no member: mapField uses it for "no field".
    [System.SerializableAttribute()]
    public enum mapFieldType {
        textbox, label, integer, real, date, datetime, time, email, phone, password, notefield, list,
        button, image, signature, gpslocation, map, audio, video, media, panel, separator, @decimal,
        @string, AUDIOPLAYER, DATE, DATETIME, GPS, Grid, INTEGER, NUMBER, SECONDS, SYSTEMTIME, check,
        checkbox, container, currency, gps, horizpanel, html, imagejpeg, imagelink, language,
        mapSeparatorField, multistring, note, number, para, sender, text, text_edit, timeint, timestamp,
        timevalue, unknown, view
    }

    // Values run 0..n-1 (the designer uses the position in GetNames); lower case first, so a case-blind Parse finds it.
    [System.SerializableAttribute()]
    public enum mapFieldDefType {
        none, text, integer, real, date, datetime, time, boolean, bitmap, jpeg, blob, detailTable, barcode,
        gpslocation, Text, Integer, Real, Date, Datetime, Time, Boolean, Bitmap, Blob, Barcode
    }

    // The model sets a table's kind under its own name (Secondary, Detail); the navigator, the field
    // editor, the table picker and the synch rules editor read the same kind under theirs, so those
    // names share its value (a table of the server's data tracks its changes by status field, as
    // the synch rule wizard's rules do).
    [System.SerializableAttribute()]
    public enum tableTypes {
        Unknown, Lookup, Secondary, Detail, Join, RowObject, @readonly, advanced, custom,
        download_only, extsecurity, lookupTable, none, primaryTable, rowlookupTable, Sql, Stream,
        subtable, secondary = Secondary, datasource = Secondary, ttsecondaryTable = Secondary,
        change_tracker = Secondary, detail = Detail, detailtable = Detail, detailTable = Detail,
        media = Detail, data = primaryTable
    }

    [System.SerializableAttribute()]
    public enum metatabletypes {
        db, sql, derived, metacrosswalk, metadevice, metameta, query, template, unknown
    }

    // Scripts name actions by number (the client's action(int)): keep the order. The action editor
    // and the designer's menus name some of the client's actions under their own names, so those
    // names share the client's value (the file keeps the client's name, the first of its value).
    [System.SerializableAttribute()]
    public enum mapActionTypes {
        NoAction, ShowScreen, Close, Save, Discard, Next, Previous, Synch, Script, AppExit, HideRecord,
        ShowSetupMenu, OpenInBrowser, ReadBarcode, GPS_GetLocation, GPS_ShowLocation, Image_Camera,
        Image_FromFile, Image_View, GridColumn_Sort, GridColumn_Filter, GridColumn_ClearFilter, Ring,
        Vibrate, Find, Logout, AppBackground, SwitchApplication, EnableTab, DisableTab, SelectTab,
        ShowProgress, CloseProgress, Media_Record, Media_Play, Media_Append, Signature_Capture,
        Signature_Clear, VideoControl_Pause, VideoControl_Start, VideoControl_Stop,
        assign, broadCastDetailsLong, broadCastDetailsShort, changeMap, getnext, mergeTable, newRow,
        playaudio, playvideo, resetform, saveonly, showToast, sync_schema, none = NoAction,
        openform = ShowScreen, close = Close, save = Save, cancel = Discard, gotonext = Next,
        gotoprevious = Previous, synch = Synch, synchronize = Synch, synctable = Synch, runScript = Script,
        removeRow = HideRecord, search = Find, enabletab = EnableTab, disabletab = DisableTab,
        showtab = SelectTab, ShowImage = Image_View, GetImageFromDevice = Image_Camera,
        GetImageFromLocalFile = Image_FromFile, ShowLocation = GPS_ShowLocation,
        StartGPSLocation = GPS_GetLocation, AudioPlay = Media_Play, AudioNew = Media_Record,
        AudioAppend = Media_Append
    }

    [System.SerializableAttribute()]
    public enum mapSystemMenuOverride {
        Default
    }

    [System.SerializableAttribute()]
    public enum mapPosition {
        left, center, right, Left, Center, Right
    }

    // The tab and panel controls, the grid and chart controls and the field property page name a
    // layout under their own names, so those share its value; the file keeps the first (vert, horiz).
    [System.SerializableAttribute()]
    public enum mapGridLayout {
        vert, horiz, Chart, Custom, GRID_1_COL, grid12, grid20, Vertical = vert, vertical = vert,
        multiple = vert, Horizontal = horiz, horizontal = horiz, one = horiz, grid = horiz, chart = Chart
    }

    [System.SerializableAttribute()]
    public enum mapThemes {
        Classic
    }

    // Same names as DBTable.DataTableLocation: Misc.EnumToEnum converts by name.
    [System.SerializableAttribute()]
    public enum mapTableLocation {
        ServerSide, Calendar, Contacts, Messages, server, unknown
    }

    [System.SerializableAttribute()]
    public enum mapSynchTypes {
        Standard
    }

    [System.SerializableAttribute()]
    public enum mapServerType {
        None, Unknown, MySQL, Oracle, WebService, Zim, SqlServer, SqlServer2005, Postgres, ODBC, MySql,
        Access, Custom, FirebirdLiteV2, Localdb, MapServer, MapServerSql, NA_Firebird, NA_JDBC_Connection,
        NA_MAP_server, NA_MSSQL, NA_MYSQL, NA_ODBC_Thru_Optional_NetworkDrive, NA_ORACLE, NA_PostGreSQL,
        NA_Progress_Thru, NA_Sybase, OData, SqlAnywhere, SyncValidate, WebUpload, ameaWebService, ce,
        embedded, interbase, mcmdb, mysql, none
    }

    [System.SerializableAttribute()]
    public enum mapScriptType {
        lua, talrovik
    }

    // The designer uses the value as its combo index: 0 foreground, 1 background, 2 background with wait screen.
    [System.SerializableAttribute()]
    public enum mapScriptThreading {
        fore, back, backwait
    }

    [System.SerializableAttribute()]
    public enum mapPollTypes {
        none, None, Up, Down
    }

    [System.SerializableAttribute()]
    public enum mapMenuItemTypes {
        Action, Separator, Sep1, item
    }

    // The designer shows the names with " & " for "_".
    [System.SerializableAttribute()]
    public enum mapMenuItemShowTypes {
        always, ifchanged, ifnotchanged, ifnotfirst, ifnotlast, ifchanged_ifnotfirst, ifchanged_ifnotlast,
        ifnotchanged_ifnotfirst, ifnotchanged_ifnotlast, Both, Footer, Header
    }

    [System.SerializableAttribute()]
    public enum mapListTypes {
        list, search, combo, editablelist, online, file, link, listpopup, popup
    }

    [System.SerializableAttribute()]
    public enum mapGpsProviders {
        Satelite
    }

    // In the designer's order: on demand, only on external power, always on.
    [System.SerializableAttribute()]
    public enum mapGPSActivity {
        off, external, on
    }

    [System.SerializableAttribute()]
    public enum mapDeviceValidationTypes {
        PIN, CustomApp, NEVER
    }

    // 0..3 are the designer's none, new record, copy selected, update selected; scripts pass the number (the client's show(int)).
    [System.SerializableAttribute()]
    public enum mapDataBindType {
        none, @new, copy, update, find, Copy, Insert, Update
    }

    [System.SerializableAttribute()]
    public enum mapConstraintTypes {
        lookuptable, linktolistfield, listvalues, basechoice, get, lookuplist, table
    }

    [System.SerializableAttribute()]
    public enum mapChartType {
        bar, pie
    }

    [System.SerializableAttribute()]
    public enum mapAppLoginTypes {
        none, reqlogon, logonapp, activedirectory
    }
}
