<?xml version="1.0" encoding="UTF-8"?>
<!-- Tax-at-source part of the common stylesheet: the cantons of the declaration. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:template name="qst-cantons">
    <xsl:for-each select="//*[local-name() = 'Institutions']/*[local-name() = 'TaxAtSource']">
      <xsl:value-of select="concat('Kanton / Canton', '&#9;', *[local-name() = 'CantonID'], '&#10;')"/>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
