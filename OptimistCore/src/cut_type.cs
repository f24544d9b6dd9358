namespace OptimistCore
{
    /// <summary>
    /// The shape of the saw cut at one end of a piece. The value names the picture of the cut
    /// ("n.png"), and ct90, the plain square cut, is the default. No member takes the value 45,
    /// 90 or 135, so those numbers stay free to be read as angles.
    /// </summary>
    public enum cut_type
    {
        ct90 = 0,
        ctNone,
        UNDEFINED,
        IGNORE,
        SQUARE,
        NoCut,
        BANAA_UIT,
        DICHT,
        LANGE_SCHUINE,
        KORTE_SCHUINE,
        LANGE_SCHUINE_OPEN,
        KORTE_SCHUINE_OPEN,
        LANGE_SCHUINE_MISMATCH,
        KORTE_SCHUINE_MISMATCH,
        OPENVAL,
        OPEN_DICHT,
        DICHT_OPEN,
        Meten,
        DubbeleMeten,
        Misoogd,
        DubbeleMisoogd,
        GeheleMisoogd,
        WarenHeerenBentheuvel,
        Bentheuvel,
        Terminsleuten,
        Laagwaterbaas,
        _45,
        _45Gespiegeld,
        _45opHoek,
        _45opHoekGespiegeld,
        spits_links,
        spits_rechts,
        det_hor_55a,
        det_hor_55b,
        det_hor_55c,
        det_hor_66a,
        diagonal_in_left,
        diagonal_out_left,
        vert_left,
        outer_diagonal_in_left,
        outer_diagonal_out_left,
        inner_diagonal_in_left,
        inner_diagonal_out_left,
        double_diagonal_in_left,
        double_diagonal_out_left,
        bolleft = 46,
        bolright
    }
}
