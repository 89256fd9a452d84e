<?xml version="1.0" encoding="UTF-8"?>
<!-- AHV-free persons: the persons of the declaration without an AHV-liable income (none, or 0 with the wage as AHV-AVS-Open). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="common.xsl"/>
  <xsl:output method="text" encoding="UTF-8"/>
  <xsl:template match="/">
    <xsl:variable name="free" select="//*[local-name() = 'Staff']/*[local-name() = 'Person'][not(.//*[local-name() = 'AHV-AVS-Income'] > 0)]"/>
    <xsl:if test="$free">
      <xsl:call-template name="header">
        <xsl:with-param name="title"><xsl:call-template name="msg"><xsl:with-param name="key" select="'title'"/></xsl:call-template></xsl:with-param>
      </xsl:call-template>
      <xsl:for-each select="$free"><xsl:call-template name="person"/></xsl:for-each>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
